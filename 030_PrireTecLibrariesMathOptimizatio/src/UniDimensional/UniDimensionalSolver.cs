using System;

namespace PrireTec.Libraries.Math.Optimization.UniDimensional {

	/// <summary>Implements a set of algorithms for uni-dimensional function optimization.
	/// <para/>For a general description of uni-dimensional function optimization
	/// see the documentation for the individual UniDimensionalFunction subclasses.
	/// @view UniDimensionalFunction
	/// @view ExtremumTypes</summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class UniDimensionalSolver {

		/// <summary>
		/// All public methods forward to this instance; the solver state lives here, so the outer
		/// class holds no function of its own.
		/// </summary>
		private UniDimensionalSolverImplementation reference = null;

		/// <summary>Solver constructor with null function (non-bound).</summary>
		public UniDimensionalSolver() {
			// The function stays null until SetFunction is called; any search before that hands a
			// null function to the bracketing algorithm.
			reference = new UniDimensionalSolverImplementation();
		}

		/// <summary>Solver constructor with initial bound function.</summary>
		/// <param name="instanceOfUniDimensionalFunction">Instance of a UniDimensionalFunction
		/// which must be an initial parameter.</param>
		public UniDimensionalSolver(UniDimensionalFunction instanceOfUniDimensionalFunction) {
			reference = new UniDimensionalSolverImplementation(
				 instanceOfUniDimensionalFunction);
		}

		/// <summary>Sets the function to be optimized.</summary>
		/// <param name="instanceOfUniDimensionalFunction">Instance of a UniDimensionalFunction
		/// which must be an initial parameter.</param>
		public void SetFunction(UniDimensionalFunction instanceOfUniDimensionalFunction) {
			// Replacing the function affects every later search; searches already running use
			// whichever function the field holds when they read it.
			reference.setFunction(instanceOfUniDimensionalFunction);
		}

		/// <summary>Unidirectional search method for local extremum.</summary>
		/// <returns>Value of the function, when extremum is reached or
		/// PositiveInfinity if can not bracket an extremum.</returns>
		/// <param name="initialPoint">Search starts at this point.</param>
		/// <param name="bracketingAlgorithm">Bracketing algorithm to use.</param>
		/// <param name="locateAlgorithm">Search algorithm to use.</param>
		/// <param name="minDistance">Initial trial x-step for bracketing.
		/// @see BracketingAlgorithm.bracketUnidir</param>
		/// <param name="bracketingParameter">Scaling parameter for bracketing.
		/// @see BracketingAlgorithm.bracketUnidir</param>
		/// <param name="tolerance">The desired accuracy of the result.</param>
		/// <param name="maxIterations">Limit on the number of function evaluations.</param>
		/// @throws UniDimensionalScaleDirectionException
		/// @throws UniDimensionalScaleException
		/// @throws TooLateBracketingException
		/// @throws UniDimensionalUnderflowException
		/// @throws UniDimensionalLimitException
		/// @throws TooManyUniDimensionalIterationsException
		/// @throws UniDimensionalErrorException
		public double SeekExtremeValueUnidir(double initialPoint, BracketingAlgorithm bracketingAlgorithm,
			 LocateAlgorithm locateAlgorithm, double minDistance, double bracketingParameter, double tolerance,
			 int maxIterations) {

			// Returns PositiveInfinity, not an exception, when bracketing gives no region.
			return reference.seekExtremeValueUnidir(initialPoint, bracketingAlgorithm, locateAlgorithm, minDistance,
				 bracketingParameter, tolerance, maxIterations);
		}

		/// <summary>Unidirectional search method for local extremum.</summary>
		/// <returns>A structure with two members:
		/// .type - Extremum type
		/// (MINIMUM or MAXIMUM according to the starting point).
		/// .value - Coordinate of the extremum or PositiveInfinity if it cannot be bracketed.</returns>
		/// <param name="initialPoint">Search starts at this point.</param>
		/// <param name="bracketingAlgorithm">Bracketing algorithm to use.</param>
		/// <param name="locateAlgorithm">Search algorithm to use.</param>
		/// <param name="minDistance">Initial trial x-step for bracketing.
		/// @see BracketingAlgorithm.bracketUnidir</param>
		/// <param name="bracketingParameter">Scaling parameter for bracketing.
		/// @see BracketingAlgorithm.bracketUnidir</param>
		/// <param name="tolerance">The desired accuracy of the result.</param>
		/// <param name="maxIterations">Limit on the number of function evaluations.</param>
		/// @throws UniDimensionalScaleDirectionException
		/// @throws UniDimensionalScaleException
		/// @throws TooLateBracketingException
		/// @throws UniDimensionalUnderflowException
		/// @throws UniDimensionalLimitException
		/// @throws TooManyUniDimensionalIterationsException
		/// @throws UniDimensionalErrorException
		public Extremum SeekExtremeUnidir(double initialPoint, BracketingAlgorithm bracketingAlgorithm,
			LocateAlgorithm locateAlgorithm, double minDistance, double bracketingParameter, double tolerance,
			int maxIterations) {
			// On a failed bracket the result carries NO_EXTREMUM and PositiveInfinity instead of
			// throwing.
			return reference.seekExtremeUnidir(initialPoint, bracketingAlgorithm, locateAlgorithm, minDistance,
				bracketingParameter, tolerance, maxIterations);
		}

		/// <summary>Bi-directional search method for local extremum.</summary>
		/// <returns>Value of x at which the extremum is reached or
		/// PositiveInfinity if can not bracket an extremum.</returns>
		/// <param name="initialPoint">Search starts at this point.</param>
		/// <param name="bracketingAlgorithm">Bracketing algorithm to use.</param>
		/// <param name="locateAlgorithm">Search algorithm to use.</param>
		/// <param name="minDistance">Initial trial x-step for bracketing.
		/// @see BracketingAlgorithm.bracketBidir</param>
		/// <param name="bracketingParameter">Scaling parameter for bracketing.
		/// @see BracketingAlgorithm.bracketBidir</param>
		/// <param name="tolerance">The desired accuracy of the result.</param>
		/// <param name="maxIterations">Limit on the number of function evaluations.</param>
		/// @throws UniDimensionalScaleDirectionException
		/// @throws UniDimensionalScaleException
		/// @throws TooLateBracketingException
		/// @throws UniDimensionalUnderflowException
		/// @throws UniDimensionalLimitException
		/// @throws TooManyUniDimensionalIterationsException
		/// @throws UniDimensionalErrorException
		public double SeekExtremeBidir(double initialPoint, BracketingAlgorithm bracketingAlgorithm,
			 LocateAlgorithm locateAlgorithm, double minDistance, double bracketingParameter, double tolerance,
			 int maxIterations) {

			// Searches in both directions from the start point, unlike the unidirectional
			// variants, which only move from x upwards.
			return reference.seekExtremeBidir(initialPoint, bracketingAlgorithm, locateAlgorithm, minDistance,
				 bracketingParameter, tolerance, maxIterations);
		}

		/// <summary>Returns the nearest value of x at which the function has local extremum
		/// of the required type. Unlike SeekExtremeValueUnidir etc., this method always
		/// advances in the direction of decreasing function, never in both directions, to
		/// guarantee finding a minimum or maximum in the shortest time. If it finds one point
		/// at which the direction of motion changes without the required value of extremum
		/// type, it assumes that the function is discontinuous nearby, and proceeds
		/// correspondingly.
		/// <para/>If the search does not stop automatically, but visits a very large number
		/// of different points (on the order of millions), than the tolerance is too low, or
		/// the function is too irregular. In such case, the program throws a
		/// TooManyUniDimensionalIterationsException with a partial result which is the
		/// best that it could find.
		/// <para/>In the presence of accumulation of extrema near the starting point, the
		/// real extremum can shift somewhat, because the search is carried out only over
		/// an open evolving half-interval.
		/// <para/>The algorithm is an extension of the bidirectional search method
		/// (SeekExtremeBidir) with automatic choice of parameters for bracketing and
		/// localization, strict search for decreasing function, continuity determination,
		/// etc.
		/// <para/>Speed of the algorithm on the example of the test function 'SmoothWave'
		/// (if tolerance=1e-15):
		/// The usual time of search is 25-50 microseconds per extremum point on an Intel
		/// Pentium II 350.
		/// <para/>The limit on the number of iterations is barely ever reached, unless
		/// for extremely irregular functions (for example, if there are discontinuities
		/// inside the initial interval which change minimum to maximum). If the achieved
		/// tolerance is important, the difference between the current argument and
		/// the argument of the preceding extremum in most cases gives an upper estimate
		/// of the accuracy, while the square root of the difference gives a lower estimate.
		/// Breaking points and discontinuities complicate the estimate.</summary>
		/// <returns>Coordinate of the extremum.</returns>
		/// <param name="extremumType">Required extremum type.</param>
		/// <param name="initialPoint">Starting point.</param>
		/// <param name="tolerance">Tolerance of localization.</param>
		/// <param name="maxIterations">Maximum number of iterations.</param>
		/// @throws UniDimensionalScaleDirectionException
		/// @throws UniDimensionalScaleException
		/// @throws TooLateBracketingException
		/// @throws UniDimensionalUnderflowException
		/// @throws UniDimensionalLimitException
		/// @throws TooManyUniDimensionalIterationsException
		/// @throws UniDimensionalNullBracketingAlgorithmException
		/// @throws UniDimensionalNullLocateAlgorithmException
		/// @throws UniDimensionalErrorException
		public double SeekNextExtreme(ExtremumTypes extremumType, double initialPoint, double tolerance,
			 int maxIterations) {

			// Uses the built-in default bracketing and localization algorithms.
			return reference.seekNextExtreme(extremumType, initialPoint, tolerance, maxIterations);
		}

		/// <summary>Returns the nearest value of x at which the function has local extremum
		/// of the required type. Unlike SeekExtremeValueUnidir etc., this method always
		/// advances in the direction of decreasing function, never in both directions, to
		/// guarantee finding a minimum or maximum in the shortest time. If it finds one point
		/// at which the direction of motion changes without the required value of extremum
		/// type, it assumes that the function is discontinuous nearby, and proceeds
		/// correspondingly.
		/// <para/>If the search does not stop automatically, but visits a very large number
		/// of different points (on the order of millions), than the tolerance is too low, or
		/// the function is too irregular. In such case, the program throws a
		/// TooManyUniDimensionalIterationsException with a partial result which is the
		/// best that it could find.
		/// <para/>In the presence of accumulation of extrema near the starting point, the
		/// real extremum can shift somewhat, because the search is carried out only over
		/// an open evolving half-interval.
		/// <para/>The algorithm is an extension of the bidirectional search method
		/// (SeekExtremeBidir) with automatic choice of parameters for bracketing and
		/// localization, strict search for decreasing function, continuity determination,
		/// etc.
		/// <para/>Speed of the algorithm on the example of the test function 'SmoothWave'
		/// (if tolerance = 1e-15):
		/// The usual time of search is 25-50 microseconds per extremum point on an Intel
		/// Pentium II 350.
		/// <para/>The limit on the number of iterations is barely ever reached, unless
		/// for extremely irregular functions (for example, if there are discontinuities
		/// inside the initial interval which change minimum to maximum). If the achieved
		/// tolerance is important, the difference between the current argument and
		/// the argument of the preceding extremum in most cases gives an upper estimate
		/// of the accuracy, while the square root of the difference gives a lower estimate.
		/// Breaking points and discontinuities complicate the estimate.</summary>
		/// <returns>Coordinate of the extremum.</returns>
		/// <param name="extremumType">Required extremum type.</param>
		/// <param name="initialPoint">Starting point.</param>
		/// <param name="tolerance">Tolerance of localization.</param>
		/// <param name="bracketingAlgorithm">Array of bracketing algorithms to use.</param>
		/// <param name="locateAlgorithm">Array of localization algorithms to use.</param>
		/// <param name="maxIterations">Maximum number of iterations.</param>
		/// @throws UniDimensionalScaleDirectionException
		/// @throws UniDimensionalScaleException
		/// @throws TooLateBracketingException
		/// @throws UniDimensionalUnderflowException
		/// @throws UniDimensionalLimitException
		/// @throws TooManyUniDimensionalIterationsException
		/// @throws UniDimensionalErrorException
		public double SeekNextExtreme(ExtremumTypes extremumType, double initialPoint, double tolerance,
			BracketingAlgorithm[] bracketingAlgorithm, LocateAlgorithm[] locateAlgorithm, int maxIterations) {

			// The first localization algorithm is the only one used during the coarse bracketing
			// passes; the others are tried only while refining.
			return reference.seekNextExtreme(extremumType, initialPoint, tolerance, bracketingAlgorithm, locateAlgorithm,
				maxIterations);
		}

		/// <summary>Analogue of SeekNextExtreme for functions with differentiation.
		/// Same as SeekNextExtreme, but also uses the derivative of the function and
		/// is able to work with discontinuous derivatives. Speed:
		/// The usual time of search is 55-100 microseconds per extremum point on an Intel
		/// Pentium II 350.</summary>
		/// <returns>Coordinate of the extremum.</returns>
		/// <param name="extremumType">Required extremum type.</param>
		/// <param name="initialPoint">Starting point.</param>
		/// <param name="tolerance">Tolerance of localization.</param>
		/// <param name="maxIterations">Maximum number of iterations.</param>
		/// @throws UniDimensionalScaleDirectionException
		/// @throws UniDimensionalScaleException
		/// @throws TooLateBracketingException
		/// @throws UniDimensionalUnderflowException
		/// @throws UniDimensionalLimitException
		/// @throws TooManyUniDimensionalIterationsException
		/// @throws UniDimensionalNullBracketingAlgorithmException
		/// @throws UniDimensionalNullLocateAlgorithmException
		/// @throws UniDimensionalErrorException
		/// @see Library.UniDimensionalSolver.SeekNextExtreme
		public double SeekNextExtremeDeriv(ExtremumTypes extremumType, double initialPoint, double tolerance,
			 int maxIterations) {

			// The bound function must also implement Derivative, or a UniDimensionalException is
			// thrown.
			return reference.seekNextExtremeDeriv(extremumType, initialPoint, tolerance, maxIterations);
		}

		/// <summary>Analogue of SeekNextExtreme for functions with differentiation.
		/// Same as SeekNextExtreme, but also uses the derivative of the function and
		/// is able to work with discontinuous derivatives.</summary>
		/// <returns>Coordinate of the extremum.</returns>
		/// <param name="extremumType">Required extremum type.</param>
		/// <param name="initialPoint">Starting point.</param>
		/// <param name="tolerance">Tolerance of localization.</param>
		/// <param name="bracketingAlgorithm">Array of bracketing algorithms to use.</param>
		/// <param name="locateAlgorithm">Array of localization algorithms to use.</param>
		/// <param name="maxIterations">Maximum number of iterations.</param>
		/// @throws UniDimensionalScaleDirectionException
		/// @throws UniDimensionalScaleException
		/// @throws TooLateBracketingException
		/// @throws UniDimensionalUnderflowException
		/// @throws UniDimensionalLimitException
		/// @throws TooManyUniDimensionalIterationsException
		/// @throws UniDimensionalErrorException
		public double SeekNextExtremeDeriv(ExtremumTypes extremumType, double initialPoint, double tolerance,
			BracketingAlgorithm[] bracketingAlgorithm, LocateAlgorithm[] locateAlgorithm, int maxIterations) {

			// The first localization algorithm is the only one used during the coarse bracketing
			// passes; the others are tried only while refining.
			return reference.seekNextExtremeDeriv(extremumType, initialPoint, tolerance, bracketingAlgorithm, locateAlgorithm,
				maxIterations);
		}

		/// <summary>Searches an interval for global min or max and uses derivative.</summary>
		/// <returns>Value of x at the global extremum.</returns>
		/// <param name="extremumType">Required extremum type.</param>
		/// <param name="lowerBound">Lower limit for the search interval.</param>
		/// <param name="upperBound">Upper limit for the search interval.</param>
		/// <param name="noSubIntervals">The number of subintervals to use for initial brute-force search.</param>
		/// <param name="tolerance">Tolerance of localization.</param>
		/// <param name="maxIterations">Maximum number of iterations.</param>
		/// @throws UniDimensionalScaleDirectionException
		/// @throws UniDimensionalScaleException
		/// @throws TooLateBracketingException
		/// @throws UniDimensionalUnderflowException
		/// @throws UniDimensionalLimitException
		/// @throws TooManyUniDimensionalIterationsException
		/// @throws UniDimensionalErrorException
		public double GlobalExtremeDeriv(ExtremumTypes extremumType, double lowerBound, double upperBound,
			 int noSubIntervals, double tolerance, int maxIterations) {

			// The bound function must also implement Derivative, or the search fails with a
			// UniDimensionalException.
			return reference.globalExtremeDeriv(extremumType, lowerBound, upperBound, noSubIntervals, tolerance,
				 maxIterations);
		}

		/// <summary>Searches an interval for global min or max and uses derivative.</summary>
		/// <returns>Value of x at the global extremum.</returns>
		/// <param name="extremumType">Required extremum type.</param>
		/// <param name="lowerBound">Lower limit for the search interval.</param>
		/// <param name="upperBound">Upper limit for the search interval.</param>
		/// <param name="noSubIntervals">The number of subintervals to use for initial brute-force search.</param>
		/// <param name="tolerance">Tolerance of localization.</param>
		/// <param name="bracketingAlgorithm">Array of bracketing algorithms to use.</param>
		/// <param name="locateAlgorithm">Array of localization algorithms to use.</param>
		/// <param name="maxIterations">Maximum number of iterations.</param>
		/// @throws UniDimensionalScaleDirectionException
		/// @throws UniDimensionalScaleException
		/// @throws TooLateBracketingException
		/// @throws UniDimensionalUnderflowException
		/// @throws UniDimensionalLimitException
		/// @throws TooManyUniDimensionalIterationsException
		/// @throws UniDimensionalErrorException
		public double GlobalExtremeDeriv(ExtremumTypes extremumType, double lowerBound, double upperBound,
			 int noSubIntervals, double tolerance, BracketingAlgorithm[] bracketingAlgorithm,
			 LocateAlgorithm[] locateAlgorithm, int maxIterations) {

			return reference.globalExtremeDeriv(extremumType, lowerBound, upperBound, noSubIntervals, tolerance,
				 bracketingAlgorithm, locateAlgorithm, maxIterations);
		}

		/// <summary>Global extremum search method.
		/// This method searches for the global minimum or maximum over the given
		/// interval. It is guaranteed that if the argument of the extremum is not
		/// in this interval, then the value will be nearest to the interval end.</summary>
		/// <returns>Value of x at the global extremum.</returns>
		/// <param name="extremumType">Required extremum type.</param>
		/// <param name="lowerBound">Lower limit for the search interval.</param>
		/// <param name="upperBound">Upper limit for the search interval.</param>
		/// <param name="noSubIntervals">The number of subintervals to use for initial brute-force search.</param>
		/// <param name="tolerance">Tolerance of localization.</param>
		/// <param name="maxIterations">Maximum number of iterations.</param>
		/// @throws UniDimensionalScaleDirectionException
		/// @throws UniDimensionalScaleException
		/// @throws TooLateBracketingException
		/// @throws UniDimensionalUnderflowException
		/// @throws UniDimensionalLimitException
		/// @throws TooManyUniDimensionalIterationsException
		/// @throws UniDimensionalErrorException
		public double GlobalExtreme(ExtremumTypes extremumType, double lowerBound, double upperBound,
			 int noSubIntervals, double tolerance, int maxIterations) {

			// The step of the brute-force pass is (upperBound - lowerBound) / noSubIntervals, so
			// noSubIntervals must be positive; for example bounds 0 and 10 with 5 subintervals
			// give a step of 2.
			return reference.globalExtreme(extremumType, lowerBound, upperBound, noSubIntervals, tolerance, maxIterations);
		}

		/// <summary>Global extremum search method.
		/// This method searches for the global minimum or maximum over the given
		/// interval. It is guaranteed that if the argument of the extremum is not
		/// in this interval, then the value will be nearest to the interval end.</summary>
		/// <returns>Value of x at the global extremum.</returns>
		/// <param name="extremumType">Required extremum type.</param>
		/// <param name="lowerBound">Lower limit for the search interval.</param>
		/// <param name="upperBound">Upper limit for the search interval.</param>
		/// <param name="noSubIntervals">The number of subintervals to use for initial brute-force search.</param>
		/// <param name="tolerance">Tolerance of localization.</param>
		/// <param name="bracketingAlgorithm">Array of bracketing algorithms to use.</param>
		/// <param name="locateAlgorithm">Array of localization algorithms to use.</param>
		/// <param name="maxIterations">Maximum number of iterations.</param>
		/// @throws UniDimensionalScaleDirectionException
		/// @throws UniDimensionalScaleException
		/// @throws TooLateBracketingException
		/// @throws UniDimensionalUnderflowException
		/// @throws UniDimensionalLimitException
		/// @throws TooManyUniDimensionalIterationsException
		/// @throws UniDimensionalErrorException
		public double GlobalExtreme(ExtremumTypes extremumType, double lowerBound, double upperBound,
			 int noSubIntervals, double tolerance, BracketingAlgorithm[] bracketingAlgorithm,
			 LocateAlgorithm[] locateAlgorithm, int maxIterations) {

			// The step of the brute-force pass is (upperBound - lowerBound) / noSubIntervals; a
			// zero count gives an infinite step.
			return reference.globalExtreme(extremumType, lowerBound, upperBound, noSubIntervals, tolerance,
				 bracketingAlgorithm, locateAlgorithm, maxIterations);
		}

		/// <summary>The implementation class of the uni-dimensional solver.</summary>
		private class UniDimensionalSolverImplementation {

			/// <summary>Positive infinity, returned when no extremum could be bracketed.</summary>
			private const double INF = double.PositiveInfinity;

			/// <summary>The bound function of the solver.</summary>
			private UniDimensionalFunction f = null;

			public UniDimensionalSolverImplementation() {
				this.f = null;
			}

			public UniDimensionalSolverImplementation(UniDimensionalFunction f) {
				this.f = f;
			}

			/// <summary>Sets the function to optimize.</summary>
			/// <param name="f">The function to be optimized.</param>
			public virtual void setFunction(UniDimensionalFunction f) {

				this.f = f;
			}

			/// <summary>Unidirectional search method for local extremum.</summary>
			/// <returns>Value of the function, when extremum is reached or
			/// PositiveInfinity if can not bracket an extremum.</returns>
			/// <param name="x">Search starts at this point.</param>
			/// <param name="br_alg">Bracketing algorithm to use.</param>
			/// <param name="loc_alg">Search algorithm to use.</param>
			/// <param name="mindist">Initial trial x-step for bracketing.
			/// @see BracketingAlgorithm.bracketUnidir</param>
			/// <param name="bparam">Scaling parameter for bracketing.
			/// @see BracketingAlgorithm.bracketUnidir</param>
			/// <param name="tol">The desired accuracy of the result.</param>
			/// <param name="maxiter">Limit on the number of function evaluations.</param>
			/// @throws UniDimensionalScaleDirectionException
			/// @throws UniDimensionalScaleException
			/// @throws TooLateBracketingException
			/// @throws UniDimensionalUnderflowException
			/// @throws UniDimensionalLimitException
			/// @throws TooManyUniDimensionalIterationsException
			/// @throws UniDimensionalErrorException
			public virtual double seekExtremeValueUnidir(double x, BracketingAlgorithm br_alg, LocateAlgorithm loc_alg,
				 double mindist, double bparam, double tol, int maxiter) {

				Bracket region;
				// A null bracket means no extremum was found ahead of x, which callers read as
				// PositiveInfinity.
				region = br_alg.bracketUnidir(x, f, mindist, bparam);
				if (region != null)
					return loc_alg.locate(region, f, tol, maxiter);
				else
					return INF;
			}

			/// <summary>Unidirectional search method for local extremum.</summary>
			/// <returns>A structure with two members:
			/// .type - Extremum type (MINIMUM or MAXIMUM according to the starting point).
			/// .value - Coordinate of the extremum or PositiveInfinity if it cannot be bracketed.</returns>
			/// <param name="x">Search starts at this point.</param>
			/// <param name="br_alg">Bracketing algorithm to use.</param>
			/// <param name="loc_alg">Search algorithm to use.</param>
			/// <param name="mindist">Initial trial x-step for bracketing.
			/// @see BracketingAlgorithm.bracketUnidir</param>
			/// <param name="bparam">Scaling parameter for bracketing.
			/// @see BracketingAlgorithm.bracketUnidir</param>
			/// <param name="tol">The desired accuracy of the result.</param>
			/// <param name="maxiter">Limit on the number of function evaluations.</param>
			/// @throws UniDimensionalScaleDirectionException
			/// @throws UniDimensionalScaleException
			/// @throws TooLateBracketingException
			/// @throws UniDimensionalUnderflowException
			/// @throws UniDimensionalLimitException
			/// @throws TooManyUniDimensionalIterationsException
			/// @throws UniDimensionalErrorException
			public virtual Extremum seekExtremeUnidir(double x, BracketingAlgorithm br_alg, LocateAlgorithm loc_alg,
				 double mindist, double bparam, double tol, int maxiter) {

				Bracket region;
				region = br_alg.bracketUnidir(x, f, mindist, bparam);

				Extremum extreme = new Extremum();

				if (region != null) {
					// The type is taken from the bracket, so it reflects the shape of the function
					// near x rather than any requested type.
					extreme.type = region.extremeType();
					extreme.value_Renamed = loc_alg.locate(region, f, tol, maxiter);
				} else {
					extreme.type = (int)ExtremumTypes.NO_EXTREMUM;
					extreme.value_Renamed = INF;
				}

				return extreme;
			}

			/// <summary>Bi-directional search method for local extremum.</summary>
			/// <returns>Value of x at which the extremum is reached or
			/// PositiveInfinity if can not bracket an extremum.</returns>
			/// <param name="x">Search starts at this point.</param>
			/// <param name="br_alg">Bracketing algorithm to use.</param>
			/// <param name="loc_alg">Search algorithm to use.</param>
			/// <param name="mindist">Initial trial x-step for bracketing.
			/// @see BracketingAlgorithm.bracketBidir</param>
			/// <param name="bparam">Scaling parameter for bracketing.
			/// @see BracketingAlgorithm.bracketBidir</param>
			/// <param name="tol">The desired accuracy of the result.</param>
			/// <param name="maxiter">Limit on the number of function evaluations.</param>
			/// @throws UniDimensionalScaleDirectionException
			/// @throws UniDimensionalScaleException
			/// @throws TooLateBracketingException
			/// @throws UniDimensionalUnderflowException
			/// @throws UniDimensionalLimitException
			/// @throws TooManyUniDimensionalIterationsException
			/// @throws UniDimensionalErrorException
			public virtual double seekExtremeBidir(double x, BracketingAlgorithm br_alg, LocateAlgorithm loc_alg,
				 double mindist, double bparam, double tol, int maxiter) {

				Bracket region;
				region = br_alg.bracketBidir(x, f, mindist, bparam);
				if (region != null)
					return loc_alg.locate(region, f, tol, maxiter);
				else
					return INF;
			}

			/// <summary>A special function which checks if two points, x and x+tol,
			/// are local extremum points of the type specified. Under some rare
			/// conditions, when there is a breaking point at x+tol or x, or when
			/// tol is too small, this function can return true even when it is actually
			/// false.</summary>
			private bool checkExtreme(int extreme_type, double x, double tol, UniDimensionalFunction f) {

				// x_1 and x_2 are probe points moving outward from x1 and x2; f1_1 and f2_1 are
				// the values at the inner points x1 and x2.
				double x1, x2, x_1, x_2;
				double f_1 = 0.0, f_2 = 0.0;
				// NaN marks an undefined inner point; every comparison with NaN is false, so such
				// a side never proves or disproves the extremum.
				double f1_1 = double.NaN;
				double f2_1 = double.NaN;
				double eps1, eps2;

				// Outward probes start an eighth of tol beyond the inner points and double on each
				// pass until the function rises on that side.
				eps1 = tol / 8;
				eps2 = tol / 8;
				bool f1_went_out_of_boundaries = true;
				bool f2_went_out_of_boundaries = true;

				// An unbracketed result arrives here as PositiveInfinity and is never an extremum.
				if (x == INF)
					return false;

				// The inner points are spaced tol apart and centred on x; for x = 1 and tol = 0.2
				// they are 0.9 and 1.1.
				x1 = x - tol / 2;
				x2 = x + tol / 2;

				try {
					// Set default values
					f1_1 = f.GetValueAt(x1);
				} catch (InvalidUniDimensionalFunctionException myBad) {
					// A function reporting itself invalid stops the whole search; any other
					// exception only marks the point as undefined.
					throw myBad;
				} catch (Exception) {
					// This point is undefined
				}

				try {
					// Set default values
					f2_1 = f.GetValueAt(x2);
				} catch (InvalidUniDimensionalFunctionException myBad) {
					throw myBad;
				} catch (Exception) {
					// This point is undefined
				}

				bool mustStopSearch = false;
				do {

					if (f1_went_out_of_boundaries) {
						x_1 = x1 - eps1;
						try {
							f_1 = f.GetValueAt(x_1);
						} catch (InvalidUniDimensionalFunctionException myBad) {
							throw myBad;
						} catch (Exception) {
							// This point is undefined
						}
					}
					if (f2_went_out_of_boundaries) {
						x_2 = x2 + eps2;
						try {
							f_2 = f.GetValueAt(x_2);
						} catch (InvalidUniDimensionalFunctionException myBad) {
							throw myBad;
						} catch (Exception) {
							// This point is undefined
						}
					}

					// With extreme_type of 1 for a minimum, the check fails as soon as either side
					// falls below its inner value; -1 flips the comparison for a maximum.
					if (extreme_type * (f_1 - f1_1) < 0 || extreme_type * (f2_1 - f_2) > 0) {
						return false;
					}

					// Only once the left side has risen can a rising right side confirm the
					// extremum, so the left side is checked first.
					if (extreme_type * (f_1 - f1_1) > 0) {
						f1_went_out_of_boundaries = false;
						if (extreme_type * (f2_1 - f_2) < 0) {
							return true;
						}
					}
					// The right side stops expanding once it has risen, even if the left still
					// needs to move further out.
					if (extreme_type * (f2_1 - f_2) < 0) {
						f2_went_out_of_boundaries = false;
					}

					if (f1_went_out_of_boundaries)
						eps1 *= 2.0;
					if (f2_went_out_of_boundaries)
						eps2 *= 2.0;

					// When both sides have stopped without the left-side confirmation, no extremum
					// is reported.
					if (!f1_went_out_of_boundaries && !f2_went_out_of_boundaries) {
						mustStopSearch = true;
					}
				} while (System.Math.Max(eps1, eps2) < INF && !mustStopSearch);
				return false;
			}

			/// <summary>A special function which checks if two points, x and x+tol,
			/// are local extremum points of the type specified. Under some rare
			/// conditions, when there is a breaking point at x+tol or x, or when
			/// tol is too small, this function can return true even when it is actually
			/// false.</summary>
			private bool checkExtremeDeriv(int extreme_type, double x, double tol, Derivative f) {

				// Same outward probe as checkExtreme, with the derivative signs as an extra
				// requirement at each pair of points.
				double x1, x2, x_1, x_2;
				double f_1 = 0.0, f_2 = 0.0, df_1 = 0.0, df_2 = 0.0;
				double f1_1 = double.NaN;
				double f2_1 = double.NaN;
				double df1_1 = double.NaN;
				double df2_1 = double.NaN;
				double eps1, eps2;

				eps1 = tol / 8;
				eps2 = tol / 8;
				bool mustContinue1 = true;
				bool mustContinue2 = true;

				if (x == INF)
					return false;

				x1 = x - tol / 2;
				x2 = x + tol / 2;

				try {
					// Set default values
					f1_1 = f.GetValueAt(x1);
				} catch (InvalidUniDimensionalFunctionException myBad) {
					throw myBad;
				} catch (Exception) {
					// This point is undefined
				}

				// Unlike the value calls, a derivative failure of any kind, including
				// InvalidUniDimensionalFunctionException, is treated as an undefined point.
				try {
					// Set default values
					df1_1 = f.GetDerivativeAt(x1);
				} catch (Exception) {
					// This point is undefined
				}

				try {
					// Set default values
					f2_1 = f.GetValueAt(x2);
				} catch (InvalidUniDimensionalFunctionException myBad) {
					throw myBad;
				} catch (Exception) {
					// This point is undefined
				}

				try {
					// Set default values
					df2_1 = f.GetDerivativeAt(x2);
				} catch (Exception) {
					// This point is undefined
				}

				// If the derivative has the same sign at both inner points, the function is
				// monotone across them and there is no extremum between them.
				if (df1_1 * df2_1 > 0) {
					return false;
				}

				bool mustStopSearch = false;

				do {

					if (mustContinue1) {
						x_1 = x1 - eps1;
						try {
							f_1 = f.GetValueAt(x_1);
						} catch (InvalidUniDimensionalFunctionException myBad) {
							throw myBad;
						} catch (Exception) {
							// This point is undefined
						}
						try {
							df_1 = f.GetDerivativeAt(x_1);
						} catch (InvalidUniDimensionalFunctionException myBad) {
							throw myBad;
						} catch (Exception) {
							// This point is undefined
						}
					}
					if (mustContinue2) {
						x_2 = x2 + eps2;
						try {
							f_2 = f.GetValueAt(x_2);
						} catch (InvalidUniDimensionalFunctionException myBad) {
							throw myBad;
						} catch (Exception) {
							// This point is undefined
						}
						try {
							df_2 = f.GetDerivativeAt(x_2);
						} catch (InvalidUniDimensionalFunctionException myBad) {
							throw myBad;
						} catch (Exception) {
							// This point is undefined
						}
					}

					// The derivative must change sign across the outer probes as well; equal signs
					// there reject the extremum.
					if (extreme_type * (f_1 - f1_1) < 0 || extreme_type * (f2_1 - f_2) > 0 || df_1 * df_2 > 0) {
						return false;
					}

					if (extreme_type * (f_1 - f1_1) > 0) {
						mustContinue1 = false;
						// Confirmation needs rising values on both sides and opposite derivative
						// signs at the outer probes.
						if (extreme_type * (f2_1 - f_2) < 0 && df_1 * df_2 < 0) {
							return true;
						}
					}
					if (extreme_type * (f2_1 - f_2) < 0) {
						mustContinue2 = false;
					}

					if (mustContinue1)
						eps1 *= 2.0;
					if (mustContinue2)
						eps2 *= 2.0;

					if (!mustContinue1 && !mustContinue2) {
						mustStopSearch = true;
					}
				} while (System.Math.Max(eps1, eps2) < INF && !mustStopSearch);
				return false;
			}

			/// <summary>Unidirectional search, returns coordinate of extremum.
			/// Unlike SeekExtremeValueUnidir etc., this method always advances in
			/// the direction of decreasing function, never in both directions, to
			/// guarantee finding a minimum or maximum in the shortest time. If
			/// it finds an extremum of an opposite type, it will only stop at it,
			/// if it can prove that the function is continuous nearby. Otherwise,
			/// it will proceed advancing as usual, assuming that the function
			/// is discontinuous. Tolerance has an absolute sense, for example 1e-8.
			/// The algorithm is an extension of the bidirectional search method
			/// (SeekExtremeBidir) with automatic choice of parameters for
			/// bracketing and localization, strict search for decreasing function,
			/// continuity determination, etc.</summary>
			/// <returns>Coordinate of the extremum.</returns>
			/// <param name="extremumType">Required extremum type:
			/// UniDimensionalSolver.ExtremumTypes.MINIMUM,
			/// UniDimensionalSolver.ExtremumTypes.MAXIMUM</param>
			/// <param name="x">Starting point.</param>
			/// <param name="tol">Tolerance of localization.</param>
			/// <param name="maxiter">Maximum number of iterations.</param>
			/// @throws UniDimensionalScaleDirectionException
			/// @throws UniDimensionalScaleException
			/// @throws TooLateBracketingException
			/// @throws UniDimensionalUnderflowException
			/// @throws UniDimensionalLimitException
			/// @throws TooManyUniDimensionalIterationsException
			/// @throws UniDimensionalNullBracketingAlgorithmException
			/// @throws UniDimensionalNullLocateAlgorithmException
			/// @throws UniDimensionalErrorException
			public virtual double seekNextExtreme(ExtremumTypes extremumType, double x, double tol, int maxiter) {
				// Defaults for a function without a derivative; the first localization algorithm
				// is the one used by the coarse passes.
				BracketingAlgorithm[] default_balgs = new BracketingAlgorithm[2] {
					new AccelBracketing(),
					new ParabolicBracketing()
																							 };
				LocateAlgorithm[] default_lalgs = new LocateAlgorithm[2] {
					new LinearLocate(),
					new BrentLocate()
																					};

				return seekNextExtreme(extremumType, x, tol, default_balgs, default_lalgs, maxiter);
			}

			/// <summary>Returns -1 if v2 > v1, 1 if v2 < v1, 0 if equal.</summary>
			private int getDirection(double v1, double v2) {

				if (v1 < v2)
					return -1;
				else if (v1 > v2)
					return 1;
				else
					return 0;
			}

			/// <summary>Returns 1 if d < 0, -1 if d > 0, 0 if d = 0.</summary>
			private int getDirectionByDifferential(double d) {

				if (d < 0)
					return 1;
				else if (d > 0)
					return -1;
				else
					return 0;
			}

			/// <summary>Returns the point in the interval where the function decreases
			/// and the half-interval [returned_point, min] does not contain minima of
			/// the type extreme_type.</summary>
			private double interval_half_check(int extreme_type, double min, double max,
				 double tol, UniDimensionalFunction f) {

				double x;
				// For min 0, max 1 and tol 0.1 the widths run 0.5, 0.25, 0.125, 0.0625, and the
				// loop ends after the width drops below tol.
				double t = max - min;
				double min_ret = min;

				do {
					t /= 2;
					x = min_ret + t / 2;

					// Once half the width no longer changes min_ret in floating point, further
					// halving cannot move it.
					if (x == min_ret)
						return min_ret;

					if (!checkExtreme(extreme_type, x, t, f))
						min_ret = x;
				} while (t > tol);

				return min_ret;
			}

			/// <summary>Returns the point in the interval where the function
			/// decreases and the half-interval [returned_point,min] does not
			/// contain minima of the type extreme_type.</summary>
			private double interval_half_check_deriv(int extreme_type, double min, double max,
				 double tol, Derivative f) {

				double x;
				// Same halving scheme as interval_half_check, with the derivative-based extremum
				// test.
				double t = max - min;
				double min_ret = min;

				do {
					t /= 2;
					x = min_ret + t / 2;

					if (x == min_ret)
						return min_ret;

					if (!checkExtremeDeriv(extreme_type, x, t, f))
						min_ret = x;
				} while (t > tol);

				return min_ret;
			}

			/// <summary>This is the basic search method for local extremum. The parameter
			/// tol has an absolute sense.</summary>
			/// <returns>Coordinate of the extremum.</returns>
			/// <param name="extremumType">Required extremum type.</param>
			/// <param name="x">Starting point.</param>
			/// <param name="tol">Tolerance of localization.</param>
			/// <param name="balgs">Array of bracketing algorithms to use.</param>
			/// <param name="lalgs">Array of localization algorithms to use.</param>
			/// <param name="maxiter">Maximum number of iterations.</param>
			/// @throws UniDimensionalScaleDirectionException
			/// @throws UniDimensionalScaleException
			/// @throws TooLateBracketingException
			/// @throws UniDimensionalUnderflowException
			/// @throws UniDimensionalLimitException
			/// @throws TooManyUniDimensionalIterationsException
			/// @throws UniDimensionalErrorException
			public virtual double seekNextExtreme(ExtremumTypes extremumType, double x, double tol,
				 BracketingAlgorithm[] balgs, LocateAlgorithm[] lalgs, int maxiter) {
				// The enum value is used as a sign: 1 and -1 drive the comparisons in
				// checkExtreme.
				int nbalgs = 0, nlalgs = 0, extreme_type = (int)extremumType;
				if (balgs != null)
					nbalgs = balgs.Length;
				if (lalgs != null)
					nlalgs = lalgs.Length;

				int i, j;
				// The initial bracketing step is the square root of tol; for tol 1e-8 that is
				// 1e-4.
				double v1, temp, extreme, use_trparam, mindist = System.Math.Sqrt(tol), xb = x;
				double xa = x;
				double fa = double.NaN;
				try {
					// An undefined start point leaves fa and fb as NaN, which makes the first
					// direction 0.
					fa = this.f.GetValueAt(x);
				} catch (InvalidUniDimensionalFunctionException myBad) {
					throw myBad;
				} catch (Exception) {
					// This point is undefined
				}
				double fb = fa;

				double last_solved_iteration = x, mindist_max =
					 System.Math.Sqrt(tol);
				// For large x the square root of tol can be lost when added; the step then becomes
				// about 1e-14 of x so that x still advances.
				if (x + mindist_max == x)
					mindist_max = System.Math.Abs(x) / 1e14;
				double optimal_solvability_coefficient = INF;
				int prognostic_count = 0;
				int previous_direction1 = 0;
				int direction1 = 0;
				// fixed parameters
				double def_trparam = 3.0;
				// The fraction of the distance to a bracketed extremum that a single step covers.
				double def_trparam2 = 0.8;
				// eo fixed parameters

				// variable parameters
				double scale = def_trparam;
				double scale2 = def_trparam2;
				bool can_solve_prognostic = true;
				// eo variable parameters

				int iterations;

				// Each pass either advances towards the next extremum or confirms one; reaching
				// maxiter throws with the current x as partial result.
				for (iterations = 1; iterations <= maxiter; iterations++) {
					extreme = INF;
					// The bracketing scale grows from 1.3 on a fresh sequence to 1.55 once
					// stepping is under way, and is 2.0 once stepping has been turned off.
					if (can_solve_prognostic && prognostic_count == 0)
						use_trparam = 1.3;
					else if (can_solve_prognostic)
						use_trparam = 1.55;
					else
						use_trparam = 2.0;

					// The inner loop uses only the first localization algorithm, so lalgs must
					// hold at least one entry whenever balgs is not empty.
					for (i = 0; i <= nbalgs - 1; i++)
						for (j = 0; j <= 0; j++) {

							try {
								// A partial result from an iteration limit is still accepted as a
								// candidate.
								temp = seekExtremeValueUnidir(x, balgs[i], lalgs[j], mindist, use_trparam, tol, 50);
							} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
								temp = myTooManyEx.PartialResultDouble;
							}
							// Only candidates at or ahead of x count, so the search never moves
							// backwards; the nearest one wins.
							if (x <= temp && temp < extreme)
								extreme = temp;
						}

					// check, if accel method can locate it with better precision
					if (System.Math.Abs(last_solved_iteration - x) / System.Math.Abs(extreme - x)
						 < 0.01) {

						// Runs for 1.5 and 1.6; accumulated rounding can change the count.
						for (use_trparam = 1.5; use_trparam <= 1.6; use_trparam += 0.1) {
							for (i = 0; i <= nbalgs - 1; i++)
								for (j = 0; j <= 0; j++) {

									try {
										temp = seekExtremeValueUnidir(x, balgs[i], lalgs[j], tol, use_trparam, tol, 500);
									} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
										temp = myTooManyEx.PartialResultDouble;
									}
									if (x <= temp && temp < extreme)
										extreme = temp;
								}
						}

						// 5:2 acceleration - try to seek with lower scale, define tol more accurately
						if (System.Math.Abs(last_solved_iteration - x) / System.Math.Abs(extreme - x) <
							 0.01
							 && !can_solve_prognostic) {
							// Stepping is turned back on after a slow approach so that the next
							// pass can move faster again.
							can_solve_prognostic = true;
							mindist_max = System.Math.Sqrt(tol);
							if (x + mindist_max == x)
								mindist_max = System.Math.Abs(x) / 1e14;
							prognostic_count = 0;
							scale = def_trparam;
						}
					}

					// The largest step allowed toward the candidate, 0.8 of the distance; for a
					// candidate 1.0 ahead that is 0.8.
					temp = scale2 * System.Math.Abs(extreme - x);

					// Bracketing returned x itself, so no progress was made and the step growth
					// starts over.
					if (extreme == x) {
						// not successful, reset the step parameters
						last_solved_iteration = extreme;
						prognostic_count = 0;
						scale = def_trparam;
						mindist_max = System.Math.Sqrt(tol);
						if (x + mindist_max == x)
							mindist_max = System.Math.Abs(x) / 1e14;
					} else if (can_solve_prognostic && mindist_max <= temp) {
						xb = xa;
						xa = x;

						previous_direction1 = direction1;

						// Far below zero, adding a step can either lose precision or cross zero; x
						// is then shrunk toward zero instead.
						if (x < -1e+14 && ((x + mindist_max) >= 0 || System.Math.Abs(x) / System.Math.Abs(x + mindist_max) > 1e+14)) {
							x /= 1e+10;
							scale = def_trparam;
							prognostic_count = 0;
							mindist_max = System.Math.Sqrt(tol);
							if (x + mindist_max == x)
								mindist_max = System.Math.Abs(x) / 1e14;
						} else {
							// Every fifteenth step multiplies the growth factor by three, so the
							// step size accelerates in stages.
							x += mindist_max;
							// increment speed, but go slower (needed for acceleration)
							if (prognostic_count++ % 15 == 14)
								scale *= def_trparam;
							mindist_max *= scale;
						}

						if (x == INF)
							return x;

						fa = fb;
						try {
							fb = this.f.GetValueAt(x);
						} catch (InvalidUniDimensionalFunctionException myBad) {
							throw myBad;
						} catch (Exception) {
							// This point is undefined
						}

						// fa and fb are shifted before the new value is read, so the direction
						// always compares consecutive visited points.
						direction1 = getDirection(fa, fb);

						// check for a discontinuity
						if (previous_direction1 == extreme_type && direction1 == -previous_direction1)
							x = interval_half_check(previous_direction1, xb, x, tol, this.f);
					} else {
						// iterate to the found extremum
						mindist_max = System.Math.Sqrt(tol);
						can_solve_prognostic = false;
						do {
							v1 = INF;
							// A non-positive distance means x has reached or passed the candidate.
							optimal_solvability_coefficient = extreme - x;
							if (optimal_solvability_coefficient <= 0)
								break;

							// The bracketing step is 1 percent of the remaining distance, so
							// bracketing resolves the candidate's neighbourhood.
							mindist = optimal_solvability_coefficient / 100;
							xb = xa;
							xa = x;
							fa = fb;
							previous_direction1 = direction1;

							// Same precision guard as in stepping; the refinement ends after the
							// shrink.
							if (x < -1e+14) {
								if ((x + scale2 * optimal_solvability_coefficient) >= 0 ||
									 System.Math.Abs(x) / System.Math.Abs(x + scale2 * optimal_solvability_coefficient) > 1e+14) {
									x /= 1e+10;
									break;
								}
							}

							x += scale2 * optimal_solvability_coefficient;

							try {
								fb = this.f.GetValueAt(x);
							} catch (InvalidUniDimensionalFunctionException myBad) {
								throw myBad;
							} catch (Exception) {
								// This point is undefined
							}

							direction1 = getDirection(fa, fb);

							// check for a discontinuity
							if (previous_direction1 == extreme_type && direction1 == -previous_direction1) {
								x = interval_half_check(previous_direction1, xb, x, tol, this.f);
								break;
							}

							// check number of solved iterations
							for (i = 0; i <= nbalgs - 1; i++)
								for (j = 0; j <= nlalgs - 1; j++) {
									try {
										// All bracketing and localization pairs are tried here,
										// unlike in the coarse passes.
										temp = seekExtremeValueUnidir(x, balgs[i], lalgs[j], mindist, 2.0, tol, 50);
									} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
										temp = myTooManyEx.PartialResultDouble;
									}
									if (x <= temp && temp < v1)
										v1 = temp;
								}

							// No algorithm found anything ahead, so the candidate could not be
							// confirmed.
							if (v1 == INF) {
								// can not solve extreme with required tolerance nearby "extreme" point
								break;
							} else if (System.Math.Abs(v1 - extreme) / System.Math.Abs(optimal_solvability_coefficient)
								 < 1.5)
								extreme = v1;
							else {
								// The width xa - x is negative here, so the probe points in
								// checkExtreme are swapped.
								if (checkExtreme(extreme_type, (xa + x) / 2, xa - x, this.f)) {
									x = interval_half_check(extreme_type, xa, x, tol, this.f);
									break;
								}
							}
						} while (optimal_solvability_coefficient > tol);

						last_solved_iteration = extreme;
						prognostic_count = 0;
						scale = def_trparam;
						mindist_max = System.Math.Sqrt(tol);
						// The next bracketing step is kept at half of tol or more.
						if (mindist < tol / 2)
							mindist = tol / 2;
					}

					// Now, verify if what we have is a real extremum, and not
					// an accumulation of breaking points

					if (checkExtreme(-extreme_type, x, 2 * tol, this.f)) {
						// If getting strange, try another search algorithm rather
						// than returning INF, or localizing near the border
						can_solve_prognostic = true;
						mindist_max = System.Math.Sqrt(tol);
						prognostic_count = 0;
						scale = def_trparam;
						previous_direction1 = direction1 = extreme_type;
						mindist = mindist_max;
					}

					// The result is accepted only when the probe confirms an extremum of the
					// required type around x within twice tol.
					if (checkExtreme(extreme_type, x, 2 * tol, this.f)) {
						return x;
					}

					// Otherwise, cut the interval and look further
					if (x == INF)
						return x;

					// Stepping by tol moves past a point that failed confirmation; when tol is too
					// small to change x, the step becomes about 1e-14 of x.
					temp = x + tol;
					xb = xa;
					xa = x;
					fa = fb;
					previous_direction1 = direction1;
					if (temp == x)
						x += System.Math.Abs(x) / 1e14;
					else
						x = temp;

					try {
						fb = this.f.GetValueAt(x);
					} catch (InvalidUniDimensionalFunctionException myBad) {
						throw myBad;
					} catch (Exception) {
						// This point is undefined
					}

					direction1 = getDirection(fa, fb);
				}
				// Only an exhausted loop reaches here with iterations above maxiter.
				if (iterations > maxiter)
					throw new TooManyUniDimensionalIterationsException(x);

				return x;
			}

			/// <summary>This is the basic search method for local extremum, that uses the
			/// derivatives. The parameter tol has an absolute sense.</summary>
			/// <returns>Coordinate of the extremum.</returns>
			/// <param name="extremumType">Required extremum type.</param>
			/// <param name="x">Starting point.</param>
			/// <param name="tol">Tolerance of localization.</param>
			/// <param name="maxiter">Maximum number of iterations.</param>
			/// @throws UniDimensionalScaleDirectionException
			/// @throws UniDimensionalScaleException
			/// @throws TooLateBracketingException
			/// @throws UniDimensionalUnderflowException
			/// @throws UniDimensionalLimitException
			/// @throws TooManyUniDimensionalIterationsException
			/// @throws UniDimensionalErrorException
			public virtual double seekNextExtremeDeriv(ExtremumTypes extremumType, double x, double tol,
				 int maxiter) {
				// The derivative defaults add a derivative bracketing algorithm and use
				// derivative-based localization.
				BracketingAlgorithm[] default_balgs = new BracketingAlgorithm[3] {
					new AccelBracketing(),
					new ParabolicBracketing(),
					new AccelDerivBracketing()
																							 };
				LocateAlgorithm[] default_lalgs = new LocateAlgorithm[2] {
					new CubicDerivLocate(),
					new BrentDerivLocate()
																					};

				return seekNextExtremeDeriv(extremumType, x, tol, default_balgs, default_lalgs, maxiter);
			}

			/// <summary>This is the basic search method for local extremum, that uses the
			/// derivatives. The parameter tol has an absolute sense.</summary>
			/// <returns>Coordinate of the extremum.</returns>
			/// <param name="extremumType">Required extremum type.</param>
			/// <param name="x">Starting point.</param>
			/// <param name="tol">Tolerance of localization.</param>
			/// <param name="balgs">Array of bracketing algorithms to use.</param>
			/// <param name="lalgs">Array of localization algorithms to use.</param>
			/// <param name="maxiter">Maximum number of iterations.</param>
			/// @throws UniDimensionalScaleDirectionException
			/// @throws UniDimensionalScaleException
			/// @throws TooLateBracketingException
			/// @throws UniDimensionalUnderflowException
			/// @throws UniDimensionalLimitException
			/// @throws TooManyUniDimensionalIterationsException
			/// @throws UniDimensionalErrorException
			public virtual double seekNextExtremeDeriv(ExtremumTypes extremumType, double x, double tol,
				 BracketingAlgorithm[] balgs, LocateAlgorithm[] lalgs, int maxiter) {
				int nbalgs = 0, nlalgs = 0, extreme_type = (int)extremumType;
				if (balgs != null)
					nbalgs = balgs.Length;
				if (lalgs != null)
					nlalgs = lalgs.Length;

				int i, j;
				double v1, temp, extreme, use_trparam, mindist = System.Math.Sqrt(tol), xb = x;
				double xa = x;

				// Check if the function appreciates derivative method
				Derivative _f0;
				try {
					// A function without a derivative fails the cast and is rejected with a
					// UniDimensionalException before any evaluation.
					_f0 = (Derivative)f;
				} catch (InvalidCastException) {
					throw new UniDimensionalException("The algorithm is incompatible " +
						 "with the supplied function type.");
				}

				double fa = double.NaN;
				try {
					fa = _f0.GetValueAt(x);
				} catch (InvalidUniDimensionalFunctionException myBad) {
					throw myBad;
				} catch (Exception) {
					// This point is undefined
				}

				double dfb = double.NaN;
				try {
					dfb = _f0.GetDerivativeAt(x);
				} catch (InvalidUniDimensionalFunctionException myBad) {
					throw myBad;
				} catch (Exception) {
					// This point is undefined
				}

				double fb = fa;

				double last_solved_iteration = x, mindist_max =
					 System.Math.Sqrt(tol);
				if (x + mindist_max == x)
					mindist_max = System.Math.Abs(x) / 1e14;
				double optimal_solvability_coefficient = INF;
				int prognostic_count = 0;
				int previous_direction1 = 0;
				// A sentinel outside -1, 0 and 1 so the first derivative discontinuity test can
				// never match.
				int previous_direction2 = -1000; // Any value != -1, 0, 1
				int direction1 = 0;
				int direction2 = -1000; // can be used as a starting value

				// fixed parameters
				double def_trparam = 3.0;
				double def_trparam2 = 0.8;
				// eo fixed parameters

				// variable parameters
				double scale = def_trparam;
				double scale2 = def_trparam2;
				bool can_solve_prognostic = true;
				// eo variable parameters

				int iterations;
				for (iterations = 1; iterations <= maxiter; iterations++) {
					extreme = INF;
					if (can_solve_prognostic && prognostic_count == 0)
						use_trparam = 1.3;
					else if (can_solve_prognostic)
						use_trparam = 1.55;
					else
						use_trparam = 2.0;

					for (i = 0; i <= nbalgs - 1; i++)
						for (j = 0; j <= 0; j++) {
							try {
								temp = seekExtremeValueUnidir(x, balgs[i], lalgs[j], mindist, use_trparam, tol, 50);
							} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
								temp = myTooManyEx.PartialResultDouble;
							}
							if (x <= temp && temp < extreme)
								extreme = temp;
						}

					// check, if accel method can locate it with better precision
					if (System.Math.Abs(last_solved_iteration - x) / System.Math.Abs(extreme - x)
						 < 0.01) {

						for (use_trparam = 1.5; use_trparam <= 1.6; use_trparam += 0.1) {
							for (i = 0; i <= nbalgs - 1; i++)
								for (j = 0; j <= 0; j++) {

									try {
										temp = seekExtremeValueUnidir(x, balgs[i], lalgs[j], tol, use_trparam, tol, 500);
									} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
										temp = myTooManyEx.PartialResultDouble;
									}
									if (x <= temp && temp < extreme)
										extreme = temp;
								}
						}

						// 5:2 acceleration - try to seek with lower scale, define tol more accurately
						if (System.Math.Abs(last_solved_iteration - x) / System.Math.Abs(extreme - x) <
							 0.01
							 && !can_solve_prognostic) {
							can_solve_prognostic = true;
							mindist_max = System.Math.Sqrt(tol);
							if (x + mindist_max == x)
								mindist_max = System.Math.Abs(x) / 1e14;
							prognostic_count = 0;
							scale = def_trparam;
						}
					}

					temp = scale2 * System.Math.Abs(extreme - x);

					if (extreme == x) {
						// not successful, reset the step parameters
						last_solved_iteration = extreme;
						prognostic_count = 0;
						mindist_max = System.Math.Sqrt(tol);
					} else if (can_solve_prognostic && mindist_max <= temp) {
						xb = xa;
						xa = x;

						previous_direction1 = direction1;
						previous_direction2 = direction2;

						if (x < -1e+14 && ((x + mindist_max) >= 0 || System.Math.Abs(x) / System.Math.Abs(x + mindist_max) > 1e+14)) {
							x /= 1e+10;
							scale = def_trparam;
							prognostic_count = 0;
							mindist_max = System.Math.Sqrt(tol);
							if (x + mindist_max == x)
								mindist_max = System.Math.Abs(x) / 1e14;
						} else {
							x += mindist_max;
							// increment speed, but go slower (needed for acceleration)
							if (prognostic_count++ % 15 == 14)
								scale *= def_trparam;
							mindist_max *= scale;
						}

						if (x == INF)
							return x;

						// Compute derivatives to determine the direction
						fa = fb;
						try {
							fb = _f0.GetValueAt(x);
							dfb = _f0.GetDerivativeAt(x);
						} catch (InvalidUniDimensionalFunctionException myBad) {
							throw myBad;
						} catch (Exception) {
							// This point is undefined
						}

						direction1 = getDirection(fa, fb);
						direction2 = getDirectionByDifferential(dfb);

						// check for a discontinuity
						if (previous_direction2 == extreme_type && direction2 == -previous_direction2)
							x = interval_half_check_deriv(previous_direction2, xa, x, tol, _f0);
						else if (previous_direction1 == extreme_type && direction1 == -previous_direction1)
							x = interval_half_check_deriv(previous_direction1, xb, x, tol, _f0);
					} else {
						// iterate to the found extremum
						mindist_max = System.Math.Sqrt(tol);
						can_solve_prognostic = false;
						do {
							v1 = INF;

							optimal_solvability_coefficient = extreme - x;
							if (optimal_solvability_coefficient <= 0)
								break;

							mindist = optimal_solvability_coefficient / 100;
							xb = xa;
							xa = x;
							fa = fb;
							previous_direction1 = direction1;
							previous_direction2 = direction2;
							if (x < -1e+14) {
								if ((x + scale2 * optimal_solvability_coefficient) >= 0 ||
									 System.Math.Abs(x) / System.Math.Abs(x + scale2 * optimal_solvability_coefficient) > 1e+14) {
									x /= 1e+10;
									break;
								}
							}

							x += scale2 * optimal_solvability_coefficient;

							// Compute derivatives to determine the direction
							try {
								fb = _f0.GetValueAt(x);
								dfb = _f0.GetDerivativeAt(x);
							} catch (InvalidUniDimensionalFunctionException myBad) {
								throw myBad;
							} catch (Exception) {
								// This point is undefined
							}

							direction1 = getDirection(fa, fb);
							direction2 = getDirectionByDifferential(dfb);

							// Check for a discontinuity - check both directions separately
							if (previous_direction2 == extreme_type && direction2 == -previous_direction2) {
								x = interval_half_check_deriv(previous_direction2, xa, x, tol, _f0);
								break;
							}
							if (previous_direction1 == extreme_type && direction1 == -previous_direction1) {
								x = interval_half_check_deriv(previous_direction1, xb, x, tol, _f0);
								break;
							}

							// Check number of solved iterations
							for (i = 0; i <= nbalgs - 1; i++)
								for (j = 0; j <= nlalgs - 1; j++) {
									try {
										temp = seekExtremeValueUnidir(x, balgs[i], lalgs[j], mindist, 2.0, tol, 50);
									} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
										temp = myTooManyEx.PartialResultDouble;
									}
									if (x <= temp && temp < v1)
										v1 = temp;
								}

							if (v1 == INF) {
								// Can not solve extreme with required tolerance nearby "extreme" point
								break;
							} else if (System.Math.Abs(v1 - extreme) / System.Math.Abs(optimal_solvability_coefficient) < 0.75)
								extreme = v1;
							else {
								// The width xa - x is negative here, so the probe points are
								// swapped.
								if (checkExtremeDeriv(extreme_type, (xa + x) / 2, xa - x, _f0)) {
									x = interval_half_check_deriv(extreme_type, xa, x, tol, _f0);
									break;
								}
							}
						} while (optimal_solvability_coefficient > tol);

						last_solved_iteration = extreme;
						prognostic_count = 0;
						scale = def_trparam;
						mindist_max = System.Math.Sqrt(tol);
						if (mindist < tol / 2)
							mindist = tol / 2;
					}

					// Now, verify if what we have is a real extremum, and not
					// an accumulation of breaking points
					if (checkExtremeDeriv(-extreme_type, x, 2 * tol, _f0)) {
						// If getting strange, try another search algorithm rather
						// than returning INF, or localizing near the border
						can_solve_prognostic = true;
						mindist_max = System.Math.Sqrt(tol);
						prognostic_count = 0;
						scale = def_trparam;
						direction1 = extreme_type;
						previous_direction1 = extreme_type;
						direction2 = extreme_type;
						previous_direction2 = extreme_type;
						mindist = mindist_max;
					}

					if (checkExtremeDeriv(extreme_type, x, 2 * tol, _f0)) {

						return x;
					}

					// Otherwise, cut the interval and look further
					if (x == INF)
						return x;

					temp = x + tol;
					xb = xa;
					xa = x;
					fa = fb;
					// Only the value direction is carried over here; previous_direction2 is
					// updated only inside the stepping branches.
					previous_direction1 = direction1;
					if (temp == x)
						x += System.Math.Abs(x) / 1e14;
					else
						x = temp;

					// Compute derivatives to determine the direction
					try {
						fb = _f0.GetValueAt(x);
						dfb = _f0.GetDerivativeAt(x);
					} catch (InvalidUniDimensionalFunctionException myBad) {
						throw myBad;
					} catch (Exception) {
						// This point is undefined
					}

					direction1 = getDirection(fa, fb);
					direction2 = getDirectionByDifferential(dfb);
				}
				if (iterations > maxiter)
					throw new TooManyUniDimensionalIterationsException(x);

				return x;
			}

			/// <summary>Searches an interval for global min or max. This is a
			/// general design of the algorithm:
			/// 1. Find one minimum/maximum
			/// 2. Find the rest of them
			/// 3. If there are no more extrema, apply brute-force search to ensure
			/// that all beans are counted.
			/// 4. Compare the minimum/maximum within hills and basins, guess what
			/// could be the minimum in their neighbourhood, etc.</summary>
			/// <returns>The global minimum or maximum.</returns>
			/// <param name="extremumType">The extremum type to be sought.</param>
			/// <param name="min">The lower bound.</param>
			/// <param name="max">The upper bound.</param>
			/// <param name="n_points">The number of points to use for initial brute-force search.</param>
			/// <param name="tol">The tolerance.</param>
			/// <param name="maxiter">The max. number of iterations.</param>
			/// @throws UniDimensionalScaleDirectionException
			/// @throws UniDimensionalScaleException
			/// @throws TooLateBracketingException
			/// @throws UniDimensionalUnderflowException
			/// @throws UniDimensionalLimitException
			/// @throws TooManyUniDimensionalIterationsException
			/// @throws UniDimensionalErrorException
			public virtual double globalExtreme(ExtremumTypes extremumType, double min, double max,
				int n_points, double tol, int maxiter) {
				// Defaults for a function without a derivative; the first localization algorithm
				// is the one used by the coarse passes.
				BracketingAlgorithm[] default_balgs = new BracketingAlgorithm[2] {
					new AccelBracketing(),
					new ParabolicBracketing()
																							 };
				LocateAlgorithm[] default_lalgs = new LocateAlgorithm[2] {
					new LinearLocate(),
					new BrentLocate()
																					};

				return globalExtreme(extremumType, min, max, n_points, tol, default_balgs, default_lalgs, maxiter);
			}

			/// <summary>Searches an interval for global min or max. This is a
			/// general design of the algorithm:
			/// 1. Find one minimum/maximum
			/// 2. Find the rest of them
			/// 3. If there are no more extrema, apply brute-force search to ensure
			/// that all beans are counted.
			/// 4. Compare the minimum/maximum within hills and basins, guess what
			/// could be the minimum in their neighbourhood, etc.</summary>
			/// <returns>The global minimum or maximum.</returns>
			/// <param name="extremumType">The extremum type to be sought.</param>
			/// <param name="min">The lower bound.</param>
			/// <param name="max">The upper bound.</param>
			/// <param name="n_points">The number of points to use for initial brute-force search.</param>
			/// <param name="tol">The tolerance.</param>
			/// <param name="balgs">Array of bracketing algorithms to use.</param>
			/// <param name="lalgs">Array of localization algorithms to use.</param>
			/// <param name="maxiter">The max. number of iterations.</param>
			/// @throws UniDimensionalScaleDirectionException
			/// @throws UniDimensionalScaleException
			/// @throws TooLateBracketingException
			/// @throws UniDimensionalUnderflowException
			/// @throws UniDimensionalLimitException
			/// @throws TooManyUniDimensionalIterationsException
			/// @throws UniDimensionalErrorException
			public virtual double globalExtreme(ExtremumTypes extremumType, double min, double max,
				 int n_points, double tol, BracketingAlgorithm[] balgs, LocateAlgorithm[] lalgs, int maxiter) {
				int nbalgs = 0, nlalgs = 0, extreme_type = (int)extremumType;
				if (balgs != null)
					nbalgs = balgs.Length;
				if (lalgs != null)
					nlalgs = lalgs.Length;

				int i, j, k;
				double v1, v2, temp, temp2, use_trparam, optimal_solvability_coefficient;
				// The lower bound is the first best candidate; every later candidate must beat its
				// value.
				double extreme_val = double.NaN, extreme_pos = min;
				try {
					extreme_val = f.GetValueAt(min);
				} catch (InvalidUniDimensionalFunctionException myBad) {
					throw myBad;
				} catch (Exception) {
					// This point is undefined
				}
				// The brute-force step; for min 0, max 10 and 5 points it is 2, and a candidate
				// farther than one step ahead makes x jump by the step.
				double step = (max - min) / n_points;
				double x = extreme_pos, xa = x, xb = x;
				double fa = double.NaN;
				try {
					fa = f.GetValueAt(x);
				} catch (InvalidUniDimensionalFunctionException myBad) {
					throw myBad;
				} catch (Exception) {
					// This point is undefined
				}
				double fb = fa;

				// hidden parameters
				double mindist, last_solved_iteration = x;
				double mindist_max = System.Math.Sqrt(tol);
				int scale_speedup_count = 0;
				int previous_direction1 = 0;
				int direction1 = 0;
				double def_trparam = 3.0;
				double def_trparam2 = 0.8;
				// eo hidden parameters

				// new parameters
				double scale = def_trparam;
				double scale2 = def_trparam2;
				bool can_solve_prognostic = true;
				// eo new parameters

				int iterations;
				// The scan ends when x reaches max, so max itself is checked separately after the
				// loop.
				for (iterations = 1; iterations <= maxiter && x < max; iterations++) {
					mindist = System.Math.Sqrt(tol);
					v1 = INF;
					if (can_solve_prognostic && scale_speedup_count == 0)
						use_trparam = 1.3;

					else if (can_solve_prognostic)
						use_trparam = 1.55;
					else
						use_trparam = 2.0;

					for (i = 0; i <= nbalgs - 1; i++)
						for (j = 0; j <= 0; j++) {

							try {
								temp = seekExtremeValueUnidir(x, balgs[i], lalgs[j], mindist, use_trparam, tol, 50);
							} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
								temp = myTooManyEx.PartialResultDouble;
							}
							if (x <= temp && temp < v1)
								v1 = temp;
						}

					// Candidates beyond the interval are clamped to its upper bound.
					if (v1 > max)
						v1 = max;

					// check, if accel method can locate it with better precision
					if (System.Math.Abs(last_solved_iteration - x) / System.Math.Abs(v1 - x) < 0.01) {

						for (use_trparam = 1.5; use_trparam <= 1.6; use_trparam += 0.1) {
							for (i = 0; i <= nbalgs - 1; i++)
								for (j = 0; j <= 0; j++) {
									try {
										temp = seekExtremeValueUnidir(x, balgs[i], lalgs[j], tol, use_trparam, tol, 500);
									} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
										temp = myTooManyEx.PartialResultDouble;
									}
									if (x <= temp && temp < v1)
										v1 = temp;
								}
						}

						// 5:2 acceleration - try to seek with lower scale, define tol more accurately
						if (System.Math.Abs(last_solved_iteration - x) / System.Math.Abs(v1 - x) < 0.01
							 && !can_solve_prognostic) {
							can_solve_prognostic = true;
							mindist_max = System.Math.Sqrt(tol);
							scale_speedup_count = 0;
						}
					}

					temp = scale2 * System.Math.Abs(v1 - x);

					if (v1 == x) {
						// not successful, reset the step parameters
						last_solved_iteration = v1;
						scale_speedup_count = 0;
						mindist_max = System.Math.Sqrt(tol);
					} else if (can_solve_prognostic && mindist_max < temp && v1 < x + step) {
						xb = xa;
						xa = x;
						previous_direction1 = direction1;

						// The step never exceeds the brute-force step, so no subinterval is
						// skipped.
						if (mindist_max >= step)
							mindist_max = step;

						if (x < -1e+14 && ((x + mindist_max) >= 0 || System.Math.Abs(x) / System.Math.Abs(x + mindist_max) > 1e+14)) {
							x /= 1e+10;
							scale = def_trparam;
							scale_speedup_count = 0;
							mindist_max = System.Math.Sqrt(tol);
							if (x + mindist_max == x)
								mindist_max = System.Math.Abs(x) / 1e14;
						} else {
							x += mindist_max;
							// increment speed, but go slower (needed for acceleration)
							if (scale_speedup_count++ % 15 == 14)
								scale *= def_trparam;
							mindist_max *= scale;
						}

						// Compute the function value to determine the direction
						fa = fb;
						try {
							fb = f.GetValueAt(x);
						} catch (InvalidUniDimensionalFunctionException myBad) {
							throw myBad;
						} catch (Exception) {
							// This point is undefined
						}

						direction1 = getDirection(fa, fb);

						// A direction reversal triggers a small recursive search over the last two
						// steps; its result only updates the best value, not x.
						if (previous_direction1 == extreme_type && direction1 == -extreme_type) {
							temp2 = double.NaN;
							temp = x - xb;
							if (temp > tol) {
								try {
									// The recursion uses three subintervals and 25 iterations to
									// keep its cost bounded.
									temp = globalExtreme(extremumType, xb, x, 3, tol, balgs, lalgs, 25);
								} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
									temp = myTooManyEx.PartialResultDouble;
								}
								try {
									temp2 = f.GetValueAt(temp);
								} catch (InvalidUniDimensionalFunctionException myBad) {
									throw myBad;
								} catch (Exception) {
									// This point is undefined
								}
								// With extreme_type 1 a lower value wins and with -1 a higher one;
								// a NaN value never wins.
								if (extreme_type * (temp2 - extreme_val) < 0) {
									extreme_val = temp2;
									extreme_pos = temp;
								}
							}
						}
					} else if (v1 < x + step) {
						mindist_max = System.Math.Sqrt(tol);
						can_solve_prognostic = false;
						do {
							// v2 starts at max, so a search that finds nothing ahead leaves it
							// equal to max and ends refinement.
							v2 = max;
							optimal_solvability_coefficient = v1 - x;
							if (optimal_solvability_coefficient <= 0)
								break;

							mindist = optimal_solvability_coefficient / 100;
							xb = xa;
							xa = x;
							fa = fb;

							previous_direction1 = direction1;

							if (x < -1e14) {
								if ((x + scale2 * optimal_solvability_coefficient) >= 0 ||
									 System.Math.Abs(x) / System.Math.Abs(x + scale2 * optimal_solvability_coefficient) > 1e14) {
									x /= 1e+10;
									break;
								}
							}

							x += scale2 * optimal_solvability_coefficient;
							try {
								fb = f.GetValueAt(x);
							} catch (InvalidUniDimensionalFunctionException myBad) {
								throw myBad;
							} catch (Exception) {
								// This point is undefined
							}
							direction1 = getDirection(fa, fb);

							if (previous_direction1 == extreme_type && direction1 == -extreme_type) {
								temp2 = double.NaN;
								temp = x - xb;
								if (temp > tol) {
									try {
										temp = globalExtreme(extremumType, xb, x, 3, tol, balgs, lalgs, 25);
									} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
										temp = myTooManyEx.PartialResultDouble;
									}
									try {
										temp2 = f.GetValueAt(temp);
									} catch (InvalidUniDimensionalFunctionException myBad) {
										throw myBad;
									} catch (Exception) {
										// This point is undefined
									}
									if (extreme_type * (temp2 - extreme_val) < 0) {
										extreme_val = temp2;
										extreme_pos = temp;
									}
								}
							}

							for (i = 0; i <= nbalgs - 1; i++)
								for (j = 0; j <= nlalgs - 1; j++) {
									try {
										temp = seekExtremeValueUnidir(x, balgs[i], lalgs[j], mindist, 2.0, tol, 50);
									} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
										temp = myTooManyEx.PartialResultDouble;
									}
									if (x <= temp && temp < v2)
										v2 = temp;
								}

							if (v2 == max) {
								break;
							} else if (System.Math.Abs(v2 - v1) / System.Math.Abs(optimal_solvability_coefficient) < 1.5) {

								temp = double.NaN;
								try {
									temp = f.GetValueAt(v2);
								} catch (InvalidUniDimensionalFunctionException myBad) {
									throw myBad;
								} catch (Exception) {
									// This point is undefined
								}
								v1 = v2;
								if (extreme_type * (temp - extreme_val) < 0) {
									extreme_val = temp;
									extreme_pos = v2;
								}
							} else {
								// A far candidate suggests a jump, so the last step is searched
								// recursively instead.
								temp2 = double.NaN;
								temp = x - xa;
								if (temp > tol) {
									try {
										temp = globalExtreme(extremumType, xa, x, 3, tol, balgs, lalgs, 25);
									} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
										temp = myTooManyEx.PartialResultDouble;
									}
									try {
										temp2 = f.GetValueAt(temp);
									} catch (InvalidUniDimensionalFunctionException myBad) {
										throw myBad;
									} catch (Exception) {
										// This point is undefined
									}
									if (extreme_type * (temp2 - extreme_val) < 0) {
										extreme_val = temp2;
										extreme_pos = temp;
									}
								}
							}
						} while (optimal_solvability_coefficient > tol);

						last_solved_iteration = v1;
						scale_speedup_count = 0;
						mindist_max = System.Math.Sqrt(tol);
						if (mindist < tol / 2)
							mindist = tol / 2;
					} else { // v1 >= x + step
						mindist_max = System.Math.Sqrt(tol);
						xa = x;
						if (x < -1e+14 && ((x + step) >= 0 || System.Math.Abs(x) / System.Math.Abs(x + step) > 1e+14))
							x /= 1e+10;
						else
							x += step;
						scale_speedup_count = 0;
						last_solved_iteration = v1;
					}

					// Localize the extremum exactly
					temp2 = 0;
					k = 0;
					for (i = 0; i <= nbalgs - 1; i++)
						for (j = 0; j <= nlalgs - 1; j++) {

							try {
								temp = seekExtremeValueUnidir(x, balgs[i], lalgs[j], mindist, 2.0, tol, 50);
							} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
								temp = myTooManyEx.PartialResultDouble;
							}
							if (x <= temp) {
								temp2 += temp;
								k++;
								if (System.Math.Abs(temp - x) < System.Math.Sqrt(tol)) {
									v2 = double.NaN;
									try {
										v2 = f.GetValueAt(temp);
									} catch (InvalidUniDimensionalFunctionException myBad) {
										throw myBad;
									} catch (Exception) {
										// This point is undefined
									}
									if (extreme_type * (v2 - extreme_val) < 0) {
										extreme_val = v2;
										extreme_pos = temp;
									}
								}
							}
						}

					if (k != 0)
						temp2 /= k;
					else
						temp2 = double.NegativeInfinity;
					if (System.Math.Abs(temp2 - x) < System.Math.Sqrt(tol)) {
						v2 = double.NaN;
						try {
							v2 = f.GetValueAt(temp2);
						} catch (InvalidUniDimensionalFunctionException myBad) {
							throw myBad;
						} catch (Exception) {
							// This point is undefined
						}
						if (extreme_type * (v2 - extreme_val) < 0) {
							extreme_val = v2;
							extreme_pos = temp2;
						}
					}
					v2 = double.NaN;
					try {
						v2 = f.GetValueAt(x);
					} catch (InvalidUniDimensionalFunctionException myBad) {
						throw myBad;
					} catch (Exception) {
						// This point is undefined
					}
					// The current point itself is also scored, so the best value never misses a
					// visited point.
					if (extreme_type * (v2 - extreme_val) < 0) {
						extreme_val = v2;
						extreme_pos = x;
					}

					// If the search nears to infinity, exit from here
					if (x == INF)
						return x;

					// Otherwise, cut the interval and look further
					temp = x + tol;
					xb = xa;
					xa = x;
					fa = fb;
					previous_direction1 = direction1;

					if (temp == x)
						x += System.Math.Abs(x) / 1e14;
					else
						x = temp;

					try {
						fb = f.GetValueAt(x);
					} catch (InvalidUniDimensionalFunctionException myBad) {
						throw myBad;
					} catch (Exception) {
						// This point is undefined
					}

					direction1 = getDirection(fa, fb);
				}
				// Unlike the local searches, the partial result is the best position found so far,
				// not x.
				if (iterations > maxiter)
					throw new TooManyUniDimensionalIterationsException(extreme_pos);

				// Compare it with the extremum value at the limit btw.
				try {
					// The loop stops before max, so the upper bound is compared here.
					if (extreme_type * (f.GetValueAt(max) - extreme_val) < 0)
						extreme_pos = max;
				} catch (InvalidUniDimensionalFunctionException myBad) {
					throw myBad;
				} catch (Exception) {
					// This point is undefined
				}

				// Return what is the extremum

				return extreme_pos;
			}

			/// <summary>Searches an interval for global min or max and uses derivative.</summary>
			/// <returns>Value of x at the global extremum.</returns>
			/// <param name="extremumType">The extremum type to be sought.</param>
			/// <param name="min">The lower bound.</param>
			/// <param name="max">The upper bound.</param>
			/// <param name="n_points">The number of points to use for initial brute-force search.</param>
			/// <param name="tol">The tolerance.</param>
			/// <param name="maxiter">The max. number of iterations.</param>
			/// @throws UniDimensionalScaleDirectionException
			/// @throws UniDimensionalScaleException
			/// @throws TooLateBracketingException
			/// @throws UniDimensionalUnderflowException
			/// @throws UniDimensionalLimitException
			/// @throws TooManyUniDimensionalIterationsException
			/// @throws UniDimensionalErrorException
			public virtual double globalExtremeDeriv(ExtremumTypes extremumType, double min, double max,
				 int n_points, double tol, int maxiter) {
				BracketingAlgorithm[] default_balgs = new BracketingAlgorithm[3] {
					new AccelBracketing(),
					new ParabolicBracketing(),
					new AccelDerivBracketing()
																							 };
				// This default set includes both plain and derivative localization, and the coarse
				// passes use LinearLocate as the first.
				LocateAlgorithm[] default_lalgs = new LocateAlgorithm[4] {
					new LinearLocate(),
					new BrentLocate(),
					new CubicDerivLocate(),
					new BrentDerivLocate()
																					};

				return globalExtremeDeriv(extremumType, min, max, n_points, tol, default_balgs,
					 default_lalgs, maxiter);
			}

			/// <summary>Searches an interval for global min or max and uses derivative.</summary>
			/// <returns>Value of x at the global extremum.</returns>
			/// <param name="extremumType">The extremum type to be sought.</param>
			/// <param name="min">The lower bound.</param>
			/// <param name="max">The upper bound.</param>
			/// <param name="n_points">The number of points to use for initial brute-force search.</param>
			/// <param name="tol">The tolerance.</param>
			/// <param name="balgs">Array of bracketing algorithms to use.</param>
			/// <param name="lalgs">Array of localization algorithms to use.</param>
			/// <param name="maxiter">The max. number of iterations.</param>
			/// @throws UniDimensionalScaleDirectionException
			/// @throws UniDimensionalScaleException
			/// @throws TooLateBracketingException
			/// @throws UniDimensionalUnderflowException
			/// @throws UniDimensionalLimitException
			/// @throws TooManyUniDimensionalIterationsException
			/// @throws UniDimensionalErrorException
			public virtual double globalExtremeDeriv(ExtremumTypes extremumType, double min, double max,
				 int n_points, double tol, BracketingAlgorithm[] balgs, LocateAlgorithm[] lalgs, int maxiter) {
				int nbalgs = 0, nlalgs = 0, extreme_type = (int)extremumType;
				if (balgs != null)
					nbalgs = balgs.Length;
				if (lalgs != null)
					nlalgs = lalgs.Length;

				// Check if derivative methods are available
				Derivative _f0;
				try {
					_f0 = (Derivative)f;
				} catch (InvalidCastException) {
					throw new UniDimensionalException("The algorithm is incompatible " +
						 "with the supplied function type.");
				}

				// Any evaluation failure in the body, other than an invalid function or the
				// iteration limit, becomes a UniDimensionalException, so undefined points abort
				// this search instead of being skipped.
				try {
					double extreme_val = _f0.GetValueAt(min);
					double extreme_pos = min;
					double step = (max - min) / n_points;
					double x = extreme_pos, xa = x, xb = x;
					double fa = _f0.GetValueAt(x);
					double dfb = _f0.GetDerivativeAt(x);
					double fb = fa;

					int i, j, k;
					double v1, v2, temp, temp2, use_trparam, mindist, optimal_solvability_coefficient;
					double last_solved_iteration = x;
					double mindist_max = System.Math.Sqrt(tol);
					int scale_speedup_count = 0, previous_direction1 = 0,
						 previous_direction2 = -1000; // Can be any value != -1, 0, 1
					int direction1 = 0, direction2 = -1000;
					bool discontinuity;
					double interval_start;

					// fixed parameters
					double def_trparam = 3.0;
					double def_trparam2 = 0.8;
					// eo fixed parameters

					// variable parameters
					double scale = def_trparam;
					double scale2 = def_trparam2;
					bool can_solve_prognostic = true;
					// eo variable parameters

					int iterations;
					for (iterations = 1; iterations <= maxiter && x < max; iterations++) {
						mindist = System.Math.Sqrt(tol);
						v1 = INF;
						if (can_solve_prognostic && scale_speedup_count == 0)
							use_trparam = 1.3;
						else if (can_solve_prognostic)
							use_trparam = 1.55;
						else
							use_trparam = 2.0;

						for (i = 0; i <= nbalgs - 1; i++)
							for (j = 0; j <= 0; j++) {
								try {
									temp = seekExtremeValueUnidir(x, balgs[i], lalgs[j], mindist, use_trparam, tol, 50);
								} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
									temp = myTooManyEx.PartialResultDouble;
								}
								if (x <= temp && temp < v1)
									v1 = temp;
							}

						if (v1 > max)
							v1 = max;

						// check, if accel method can locate it with better precision
						if (System.Math.Abs(last_solved_iteration - x) / System.Math.Abs(v1 - x)
							 < 0.01) {

							for (use_trparam = 1.5; use_trparam <= 1.6; use_trparam += 0.1) {
								for (i = 0; i <= nbalgs - 1; i++)
									for (j = 0; j <= 0; j++) {
										try {
											temp = seekExtremeValueUnidir(x, balgs[i], lalgs[j], tol, use_trparam, tol, 500);
										} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
											temp = myTooManyEx.PartialResultDouble;
										}
										if (x <= temp && temp < v1)
											v1 = temp;
									}
							}

							// 5:2 acceleration - try to seek with lower scale, define tol more accurately
							if (System.Math.Abs(last_solved_iteration - x) / System.Math.Abs(v1 - x) < 0.01
								 && !can_solve_prognostic) {
								can_solve_prognostic = true;
								mindist_max = System.Math.Sqrt(tol);
								scale_speedup_count = 0;
							}
						}

						temp = scale2 * System.Math.Abs(v1 - x);
						if (v1 == x) {
							// not successful, reset the step parameters
							last_solved_iteration = v1;
							scale_speedup_count = 0;
							mindist_max = System.Math.Sqrt(tol);
						} else if (can_solve_prognostic && mindist_max < temp && v1 < x + step) {
							xb = xa;
							xa = x;
							previous_direction1 = direction1;
							previous_direction2 = direction2;

							if (mindist_max >= step)
								mindist_max = step;

							if (x < -1e14 && ((x + mindist_max) >= 0 ||
								 System.Math.Abs(x) / System.Math.Abs(x + mindist_max) > 1e+14)) {
								x /= 1e+10;
								scale = def_trparam;
								scale_speedup_count = 0;
								mindist_max = System.Math.Sqrt(tol);
								if (x + mindist_max == x)
									mindist_max = System.Math.Abs(x) / 1e14;
							} else {
								x += mindist_max;
								// increment speed, but go slower (needed for acceleration)
								if (scale_speedup_count++ % 15 == 14)
									scale *= def_trparam;
								mindist_max *= scale;
							}

							// Compute derivatives to determine the direction
							fa = fb;
							fb = _f0.GetValueAt(x);
							dfb = _f0.GetDerivativeAt(x);

							direction1 = getDirection(fa, fb);
							direction2 = getDirectionByDifferential(dfb);

							// The counter and step grow a second time after the direction check,
							// so stepping here accelerates faster than in globalExtreme.
							scale_speedup_count++;
							mindist_max *= scale;

							discontinuity = false;
							interval_start = 0;
							// A slope reversal restarts the check at the last point; a value
							// reversal reaches back two points.
							if (previous_direction2 == extreme_type && direction2 == -previous_direction2) {
								discontinuity = true;
								interval_start = xa;
							} else if (previous_direction1 == extreme_type && direction1 == -previous_direction1) {
								discontinuity = true;
								interval_start = xb;
							}
							if (discontinuity) {
								temp = x - interval_start;
								if (temp > tol) {
									try {
										temp = globalExtremeDeriv(extremumType, interval_start, x, 3, tol, balgs, lalgs, 25);
									} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
										temp = myTooManyEx.PartialResultDouble;
									}
									temp2 = _f0.GetValueAt(temp);
									if (extreme_type * (temp2 - extreme_val) < 0) {
										extreme_val = temp2;
										extreme_pos = temp;
									}
								}
							}
						} else if (v1 < x + step) {
							mindist_max = System.Math.Sqrt(tol);
							can_solve_prognostic = false;
							do {
								v2 = max;
								optimal_solvability_coefficient = v1 - x;
								if (optimal_solvability_coefficient <= 0)
									break;

								mindist = optimal_solvability_coefficient / 100;
								xb = xa;
								xa = x;
								fa = fb;

								previous_direction1 = direction1;
								previous_direction2 = direction2;

								if (x < -1e+14) {
									if ((x + scale2 * optimal_solvability_coefficient) >= 0 ||
										 System.Math.Abs(x) / System.Math.Abs(x + scale2 * optimal_solvability_coefficient) > 1e+14) {
										x /= 1e+10;
										break;
									}
								}

								x += scale2 * optimal_solvability_coefficient;
								// Compute derivatives to determine the direction
								fb = _f0.GetValueAt(x);
								dfb = _f0.GetDerivativeAt(x);

								direction1 = getDirection(fa, fb);
								direction2 = getDirectionByDifferential(dfb);

								// Either kind of reversal searches back over the last two steps.
								if ((previous_direction2 == extreme_type && direction2 == -previous_direction2)
									 || (previous_direction1 == extreme_type && direction1 == -previous_direction1)) {
									temp = x - xb;
									if (temp > tol) {
										try {
											temp = globalExtremeDeriv(extremumType, xb, x, 3, tol, balgs, lalgs, 25);
										} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
											temp = myTooManyEx.PartialResultDouble;
										}
										temp2 = _f0.GetValueAt(temp);
										if (extreme_type * (temp2 - extreme_val) < 0) {
											extreme_val = temp2;
											extreme_pos = temp;
										}
									}
								}
								for (i = 0; i <= nbalgs - 1; i++)
									for (j = 0; j <= nlalgs - 1; j++) {
										try {
											temp = seekExtremeValueUnidir(x, balgs[i], lalgs[j], mindist, 2.0, tol, 50);
										} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
											temp = myTooManyEx.PartialResultDouble;
										}
										if (x <= temp && temp < v2)
											v2 = temp;
									}

								if (v2 == max) {
									break;
								} else if (System.Math.Abs(v2 - v1) / System.Math.Abs(optimal_solvability_coefficient) < 1.5) {

									temp = _f0.GetValueAt(v2);
									v1 = v2;
									if (extreme_type * (temp - extreme_val) < 0) {
										extreme_val = temp;
										extreme_pos = v2;
									}
								} else {
									temp = x - xa;
									if (temp > tol) {
										try {
											// The recursive result goes into temp2 here, the
											// reverse of the other branches; the value at that
											// position is then compared.
											temp2 = globalExtremeDeriv(extremumType, xa, x, 3, tol, balgs, lalgs, 25);
										} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
											temp2 = myTooManyEx.PartialResultDouble;
										}
										temp = _f0.GetValueAt(temp2);
										if (extreme_type * (temp - extreme_val) < 0) {
											extreme_val = temp;
											extreme_pos = temp2;
										}
									}
								}
							} while (optimal_solvability_coefficient > tol);

							last_solved_iteration = v1;
							scale_speedup_count = 0;
							mindist_max = System.Math.Sqrt(tol);
							if (mindist < tol/2)
								mindist = tol/2;
						} else { // v1 >= x + step
							mindist_max = System.Math.Sqrt(tol);
							xa = x;
							if (x < -1e+14 && ((x + step) >= 0 || System.Math.Abs(x) / System.Math.Abs(x + step) > 1e+14))
								x /= 1e+10;
							else
								x += step;
							scale_speedup_count = 0;
							last_solved_iteration = v1;
						}

						// Localize the extremum exactly
						temp2 = 0;
						k = 0;
						for (i = 0; i <= nbalgs - 1; i++)
							for (j = 0; j <= nlalgs - 1; j++) {
								try {
									temp = seekExtremeValueUnidir(x, balgs[i], lalgs[j], mindist, 2.0, tol, 50);
								} catch (TooManyUniDimensionalIterationsException myTooManyEx) {
									temp = myTooManyEx.PartialResultDouble;
								}
								if (x <= temp) {
									temp2 += temp;
									k++;
									if (System.Math.Abs(temp - x) < System.Math.Sqrt(tol)) {
										v2 = _f0.GetValueAt(temp);
										if (extreme_type * (v2 - extreme_val) < 0) {
											extreme_val = v2;
											extreme_pos = temp;
										}
									}
								}
							}

						if (k != 0)
							temp2 /= k;
						else
							temp2 = double.NegativeInfinity;
						if (System.Math.Abs(temp2 - x) < System.Math.Sqrt(tol)) {
							v2 = _f0.GetValueAt(temp2);
							if (extreme_type * (v2 - extreme_val) < 0) {
								extreme_val = v2;
								extreme_pos = temp2;
							}
						}
						v2 = _f0.GetValueAt(x);
						if (extreme_type * (v2 - extreme_val) < 0) {
							extreme_val = v2;
							extreme_pos = x;
						}

						// If the search nears to infinity, exit from here
						if (x == INF)
							return x;

						// Otherwise, cut the interval and look further
						temp = x + tol;
						xb = xa;
						xa = x;
						fa = fb;
						previous_direction1 = direction1;
						previous_direction2 = direction2;

						if (temp == x)
							x += System.Math.Abs(x) / 1e+14;
						else
							x = temp;

						fb = _f0.GetValueAt(x);
						dfb = _f0.GetDerivativeAt(x);

						direction1 = getDirection(fa, fb);
						direction2 = getDirectionByDifferential(dfb);
					}
					
					if (iterations > maxiter)
						throw new TooManyUniDimensionalIterationsException(extreme_pos);
					// Compare it with the extremum value at the limit btw.
					if (extreme_type * (_f0.GetValueAt(max) - extreme_val) < 0)
						extreme_pos = max;

					// Return what is the extremum

					return extreme_pos;
				} catch (InvalidUniDimensionalFunctionException e) {
					// Rethrown unchanged so the caller can tell an invalid function from other
					// failures.
					throw e;
				} catch (TooManyUniDimensionalIterationsException) {
					// Passed on unchanged, so a caller can still take the partial result.
					throw;
				} catch (Exception e) {
					// The original exception type and stack are lost; only its message is kept.
					throw new UniDimensionalException("Exception caught: " + e.Message);
				}
			}


			/// <summary>Returns coefficient 1 for minimum search and coefficient -1 for maximum search.</summary>
			private double getExtremumTypeSelector(ExtremumTypes extremumType) {

				// Anything other than MINIMUM, including NO_EXTREMUM, is treated as a maximum.
				return extremumType == ExtremumTypes.MINIMUM ? 1.0 : -1.0;
			}

		}// eo inner class UniDimensionalSolverImplementation
	}
}
