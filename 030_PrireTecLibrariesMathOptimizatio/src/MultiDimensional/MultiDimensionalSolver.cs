using System;
using System.Runtime.InteropServices;
using UniDimensionalFunction = PrireTec.Libraries.Math.Optimization.UniDimensional.UniDimensionalFunction;
using Derivative = PrireTec.Libraries.Math.Optimization.UniDimensional.Derivative;
using InvalidUniDimensionalFunctionException = PrireTec.Libraries.Math.Optimization.UniDimensional.InvalidUniDimensionalFunctionException;
using UniDimensionalException = PrireTec.Libraries.Math.Optimization.UniDimensional.UniDimensionalException;
using TooManyUniDimensionalIterationsException = PrireTec.Libraries.Math.Optimization.UniDimensional.TooManyUniDimensionalIterationsException;
using BracketingAlgorithm = PrireTec.Libraries.Math.Optimization.UniDimensional.BracketingAlgorithm;
using LocateAlgorithm = PrireTec.Libraries.Math.Optimization.UniDimensional.LocateAlgorithm;
using Bracket = PrireTec.Libraries.Math.Optimization.UniDimensional.Bracket;
namespace PrireTec.Libraries.Math.Optimization.MultiDimensional
{
	/// <summary>
	/// <p>
	/// A powerful solver for finding extremes (local or global) of
	/// multi-dimensional functions.
	/// </p>
	/// <p>
	/// The following methods (for finding the extremes) are implemented in this class: .
	/// </p>
	/// 
	///<summary>Nelder-Mead</summary>
	///<summary>Powell</summary>
	///<summary>Deriv. Steepest - descent</summary>
	///<summary>Deriv Fletcher-Powell</summary>
	///<summary>Deriv BFGS</summary>
	///<summary>Deriv Polak-Riviere</summary>
	///<summary>Deriv Fletcher-Reeves</summary>
	///<summary>Global Annealing</summary>
	///
	///<summary>Linear constraint Rosen</summary>
	///

	///<property name="Nelder.Mead">Nelder-Mead </property>
	///<property name="Powell">Powell</property>
	///<property name="Deriv..Steepest..descent..">Deriv. Steepest - descent </property>
	///<property name="Deriv.Fletcher.Powell">Deriv Fletcher-Powell</property>
	///<property name="Deriv.BFGS">Deriv BFGS</property>
	///<property name="Deriv.Polak.Riviere">Deriv Polak-Riviere</property>
	///<property name="Deriv.Fletcher.Reeves">Deriv Fletcher-Reeves</property>
	///<property name="Global.Annealing">Global Annealing</property>
	///<property name="Linear.constraint.Rosen">Linear constraint Rosen</property>

	[ClassInterface(ClassInterfaceType.None)]
	public partial class MultiDimensionalSolver
	{
	    /// <summary>
	    /// Every public search forwards to this instance, so it is created in both constructors and
	    /// is never null afterwards.
	    /// </summary>
	    private MultiDimensionalSolverImplementation reference = null;

		/// <summary>
		/// The default constructor, which does not specify the actual function that should be optimized.
		/// The <b>SetFunction</b> method must be called in order to set the function to be optimized.
		/// </summary>
		public MultiDimensionalSolver()
		{
		    // No function is attached yet, so SetFunction must run before any search; the searches
		    // read the dimension and values from the stored function.
		    reference = new MultiDimensionalSolverImplementation();
		}

		/// <summary>
		/// Creates a solver for a multi-dimensional function.
		/// </summary>
		/// <param name="instanceOfMultiDimensionalFunction">the function to be optimized.
		/// </param>
		public MultiDimensionalSolver(MultiDimensionalFunction instanceOfMultiDimensionalFunction) 
		{
		    // The function is stored by reference, so later changes to the caller's object are
		    // seen by every later search.
		    reference = new MultiDimensionalSolverImplementation(instanceOfMultiDimensionalFunction);
		}

		/// <summary>
		/// Sets the function to be optimized using this instance of the MultiDimensionalSolver.
		/// </summary>
        /// <param name="instanceOfMultiDimensionalFunction">the function to be optimized.</param>
		public void SetFunction (MultiDimensionalFunction instanceOfMultiDimensionalFunction) 
		{
            // Replaces the function for all later searches on this solver; a search already
            // running keeps the function it started with.
            reference.setFunction(instanceOfMultiDimensionalFunction);
		}

		/// <summary>
		/// Extreme search using Nelder.Mead.
		/// </summary>
		/// <param name="extremumType">
		/// - The type of extreme to be searched. 
		/// <p>Can be either <b>ExtremumTypes.MINIMUM</b> or <b>ExtremumTypes.MAXIMUM<b>.</p>
		/// </param>
        /// <param name="initialPoint">- The initial guess of x.</param>
        /// <param name="tolerance">- The inferior limit of convergence speed. Low values result in increased accuracy 
        /// of the result but increase the run time.</param>
        /// <returns>- Vector that locally optimizes the function.</returns>
		public double[] NelderMead (ExtremumTypes extremumType, double[] initialPoint, double tolerance) 
		{
            // Forwards the arguments unchanged.
            return reference.nelderMead(extremumType, initialPoint, tolerance);
		}

		/// <summary>
		/// <p>Search using Powell.</p>
		/// </summary>
		/// <param name="extremumType"><p>The type of extreme to be searched. 
		/// Can be either <b>ExtremumTypes.MINIMUM</b> or <b>ExtremumTypes.MAXIMUM<b>.</p>
        /// </param>
        /// <param name="initialPoint"><p>The initial guess of x.</p>
        /// </param>
        /// <param name="initialDirections"><p>Initial setFunction of directions to move (normally the 
        /// d<sup>o</sup>i unit vectors).<sup>.</sup></p>
        /// </param>
        /// <param name="bracketingAlgorithm"><p>Algorithm used for detecting the plateau the root is in. </p></param>
        /// <param name="locateAlgorithm"><p>Algorithm used for searching in the found plateau. </p></param>
        /// <param name="minDistance">
        /// The minimum distance a vector will be moved in each iteration. 
        /// Avoids infinite looping in some situations. Also influences convergence speed and accuracy.
        /// Normal range: 0.001 to 1.0, depending on the expected value. 0.01 is a good starting value.
        /// </param>
        /// <param name="bracketingParameter">
		/// Philosophy of growth of the bracketing run. 
        /// Suggested useful default: the golden ratio (1.618).
        /// </param>
        /// <param name="tolerance">
        /// The inferior limit of convergence speed. Low values result in increased accuracy of the result
        /// but increase the run time.
        /// </param>
        /// <param name="maxIterations">
        /// The number of iterations after wich we consider the function non-convergent.
        /// </param>
        /// <param name="fractionalTolerance">
        /// Convergence criterion. When reached the values are considered optimal.
        /// </param>
        /// <returns><p>- Vector that locally optimizes the function.</p></returns>
		public double[] Powell (ExtremumTypes extremumType, double[] initialPoint, 
			double[][] initialDirections, BracketingAlgorithm bracketingAlgorithm,
			LocateAlgorithm locateAlgorithm, double minDistance, double bracketingParameter, 
			double tolerance, int maxIterations, double fractionalTolerance) 
		{
			// Forwards the arguments unchanged. initialDirections is handed over by reference, and
			// the Powell search overwrites some of its columns.
			return reference.powell(extremumType, initialPoint, initialDirections, bracketingAlgorithm, 
				locateAlgorithm, minDistance, bracketingParameter, 
				tolerance, maxIterations, fractionalTolerance);
		}

		/// <summary>
		/// Search using Steepest Descent.
		/// </summary>
		/// <param name="extremumType">
		/// <p>
		/// The type of extreme to be searched.
		/// Can be either ExtremumType.MINIMUM or ExtremumType.MAXIMUM.
		/// </p>
		/// </param>
		/// <param name="initialPoint"><p>The initial guess of x.</p></param>
		/// <param name="bracketingAlgorithm">
		/// <p>
		/// Algorithm used for detecting the plateau the root is in.
		/// </p>
		/// </param>
		/// <param name="locateAlgorithm">
		/// <p>
		/// Algorithm used for searching in the found plateau.
		/// </p>
		/// </param>
        /// <param name="minDistance">
        /// The minimum distance a vector will be moved in each iteration. 
        /// Avoids infinite looping in some situations. Also influences convergence speed and accuracy.
        /// Normal range: 0.001 to 1.0, depending on the expected value. 0.01 is a good starting value.
        /// </param>
        /// <param name="bracketingParameter">
		/// Philosophy of growth of the bracketing run. 
        /// Suggested useful default: the golden ratio (1.618).
        /// </param>
        /// <param name="tolerance">
        /// The inferior limit of convergence speed. Low values result in increased accuracy of the result
        /// but increase the run time.
        /// </param>
        /// <param name="maxIterations">
        /// The number of iterations after wich we consider the function non-convergent.
        /// </param>
        /// <param name="fractionalTolerance">
        /// Convergence criterion. When reached the values are considered optimal.
        /// </param>
        /// <returns>
		/// <p>Vector that locally optimizes the function.</p>
		/// </returns>
		public double[] DerivSteepestDescent(ExtremumTypes extremumType, double[] initialPoint, 
			BracketingAlgorithm bracketingAlgorithm, LocateAlgorithm locateAlgorithm, 
			double minDistance, double bracketingParameter, double tolerance, 
			int maxIterations, double fractionalTolerance) 
		{
			// Forwards the arguments unchanged. The implementation moves the caller's initialPoint
			// array in place, so the caller's starting point changes.
			return reference.derivSteepestDescent(extremumType, initialPoint, bracketingAlgorithm, locateAlgorithm, 
				minDistance, bracketingParameter, tolerance, 
				maxIterations, fractionalTolerance);
		}

		/// <summary>
		/// Search using Fletcher Powell.
		/// </summary>
		/// <param name="extremumType">
		/// The type of extreme to be searched.
		/// Can be either ExtremumType.MINIMUM or ExtremumType.MAXIMUM.
		/// </param>
		/// <param name="initialPoint">The initial guess of x.</param>
		/// <param name="bracketingAlgorithm">
		/// Algorithm used for detecting the plateau the root is in.
		/// </param>
		/// <param name="locateAlgorithm">
		/// Algorithm used for searching in the found plateau.
		/// </param>
        /// <param name="minDistance">
        /// The minimum distance a vector will be moved in each iteration. 
        /// Avoids infinite looping in some situations. Also influences convergence speed and accuracy.
        /// Normal range: 0.001 to 1.0, depending on the expected value. 0.01 is a good starting value.
        /// </param>
        /// <param name="bracketingParameter">
		/// Philosophy of growth of the bracketing run. 
        /// Suggested useful default: the golden ratio (1.618).
        /// </param>
        /// <param name="tolerance">
        /// The inferior limit of convergence speed. Low values result in increased accuracy of the result
        /// but increase the run time.
        /// </param>
        /// <param name="maxIterations">
        /// The number of iterations after wich we consider the function non-convergent.
        /// </param>
        /// <param name="fractionalTolerance">
        /// Convergence criterion. When reached the values are considered optimal.
        /// </param>
        /// <returns>Vector that locally optimizes the function.</returns>

		public double[] DerivFletcherPowell(ExtremumTypes extremumType, double[] initialPoint, 
			BracketingAlgorithm bracketingAlgorithm, LocateAlgorithm locateAlgorithm, 
			double minDistance, double bracketingParameter, double tolerance, 
			int maxIterations, double fractionalTolerance) 
		{
			// Forwards the arguments unchanged. The implementation writes intermediate points back
			// into initialPoint.
			return reference.derivFletcherPowell(extremumType, initialPoint, bracketingAlgorithm, locateAlgorithm, 
				minDistance, bracketingParameter, tolerance, 
				maxIterations, fractionalTolerance);
		}

		/// <summary>
		/// Search using BFGS.
		/// </summary>
		/// <param name="extremumType">
		/// The type of extreme to be searched.
		/// Can be either ExtremumType.MINIMUM or ExtremumType.MAXIMUM.
		/// </param>
		/// <param name="initialPoint">The initial guess of x.</param>
		/// <param name="bracketingAlgorithm">
		/// Algorithm used for detecting the plateau the root is in.
		/// </param>
		/// <param name="locateAlgorithm">
		/// Algorithm used for searching in the found plateau.
		/// </param>
        /// <param name="minDistance">
        /// The minimum distance a vector will be moved in each iteration. 
        /// Avoids infinite looping in some situations. Also influences convergence speed and accuracy.
        /// Normal range: 0.001 to 1.0, depending on the expected value. 0.01 is a good starting value.
        /// </param>
        /// <param name="bracketingParameter">
		/// Philosophy of growth of the bracketing run. 
        /// Suggested useful default: the golden ratio (1.618).
        /// </param>
        /// <param name="tolerance">
        /// The inferior limit of convergence speed. Low values result in increased accuracy of the result
        /// but increase the run time.
        /// </param>
        /// <param name="maxIterations">
        /// The number of iterations after wich we consider the function non-convergent.
        /// </param>
        /// <param name="fractionalTolerance">
        /// Convergence criterion. When reached the values are considered optimal.
        /// </param>
        /// <returns>Vector that locally optimizes the function.</returns>

		public double[] DerivBFGS(ExtremumTypes extremumType, double[] initialPoint, 
			BracketingAlgorithm bracketingAlgorithm, LocateAlgorithm locateAlgorithm, 
			double minDistance, double bracketingParameter, double tolerance, 
			int maxIterations, double fractionalTolerance) 
		{
			// Forwards the arguments unchanged. The implementation writes intermediate points back
			// into initialPoint.
			return reference.derivBFGS(extremumType, initialPoint, bracketingAlgorithm, locateAlgorithm, 
				minDistance, bracketingParameter, tolerance, 
				maxIterations, fractionalTolerance);
		}

		/// <summary>
		/// Search using Polak-Riviere.
		/// </summary>
		/// <param name="extremumType">
		/// The type of extreme to be searched.
		/// Can be either ExtremumType.MINIMUM or ExtremumType.MAXIMUM.
		/// </param>
		/// <param name="initialPoint">The initial guess of x.</param>
		/// <param name="bracketingAlgorithm">
		/// Algorithm used for detecting the plateau the root is in.
		/// </param>
		/// <param name="locateAlgorithm">
		/// Algorithm used for searching in the found plateau.
		/// </param>
        /// <param name="minDistance">
        /// The minimum distance a vector will be moved in each iteration. 
        /// Avoids infinite looping in some situations. Also influences convergence speed and accuracy.
        /// Normal range: 0.001 to 1.0, depending on the expected value. 0.01 is a good starting value.
        /// </param>
        /// <param name="bracketingParameter">
		/// Philosophy of growth of the bracketing run. 
        /// Suggested useful default: the golden ratio (1.618).
        /// </param>
        /// <param name="tolerance">
        /// The inferior limit of convergence speed. Low values result in increased accuracy of the result
        /// but increase the run time.
        /// </param>
        /// <param name="maxIterations">
        /// The number of iterations after wich we consider the function non-convergent.
        /// </param>
        /// <param name="fractionalTolerance">
        /// Convergence criterion. When reached the values are considered optimal.
        /// </param>
        /// <returns>
		/// Vector that locally optimizes the function.
		/// </returns>
		public double[] DerivPolakRiviere(ExtremumTypes extremumType, double[] initialPoint, 
			BracketingAlgorithm bracketingAlgorithm, LocateAlgorithm locateAlgorithm, 
			double minDistance, double bracketingParameter, double tolerance, 
			int maxIterations, double fractionalTolerance) 
		{
			// Forwards the arguments unchanged. The implementation writes intermediate points back
			// into initialPoint.
			return reference.derivPolakRiviere(extremumType, initialPoint, bracketingAlgorithm, locateAlgorithm, 
				minDistance, bracketingParameter, tolerance, 
				maxIterations, fractionalTolerance);
		}

		/// <summary>
		/// Search using Fletcher-Reeves.
		/// </summary>
		/// <param name="extremumType">
		/// The type of extreme to be searched.
		/// Can be either ExtremumType.MINIMUM or ExtremumType.MAXIMUM.
		/// </param>
		/// <param name="initialPoint">The initial guess of x.</param>
		/// <param name="bracketingAlgorithm">
		/// Algorithm used for detecting the plateau the root is in.
		/// </param>
		/// <param name="locateAlgorithm">
		/// Algorithm used for searching in the found plateau.
		/// </param>
        /// <param name="minDistance">
        /// The minimum distance a vector will be moved in each iteration. 
        /// Avoids infinite looping in some situations. Also influences convergence speed and accuracy.
        /// Normal range: 0.001 to 1.0, depending on the expected value. 0.01 is a good starting value.
        /// </param>
        /// <param name="bracketingParameter">
		/// Philosophy of growth of the bracketing run. 
        /// Suggested useful default: the golden ratio (1.618).
        /// </param>
        /// <param name="tolerance">
        /// The inferior limit of convergence speed. Low values result in increased accuracy of the result
        /// but increase the run time.
        /// </param>
        /// <param name="maxIterations">
        /// The number of iterations after wich we consider the function non-convergent.
        /// </param>
        /// <param name="fractionalTolerance">
        /// Convergence criterion. When reached the values are considered optimal.
        /// </param>
        /// <returns>
		/// Vector that locally optimizes the function.
		/// </returns>
		public double[] DerivFletcherReeves(ExtremumTypes extremumType, 
			double[] initialPoint, BracketingAlgorithm bracketingAlgorithm, 
			LocateAlgorithm locateAlgorithm, double minDistance, 
			double bracketingParameter, double tolerance, int maxIterations, double fractionalTolerance) 
		{
			// Forwards the arguments unchanged. The implementation writes intermediate points back
			// into initialPoint.
			return reference.derivFletcherReeves(extremumType, initialPoint, bracketingAlgorithm, locateAlgorithm, 
				minDistance, bracketingParameter, tolerance, 
				maxIterations, fractionalTolerance);		
		}

		/// <summary>
		/// Search using the Rosen linearly constrained algorithm.
		/// </summary>
		/// <param name="extremumType">
		/// The type of extreme to be searched.
		/// Can be either ExtremumType.MINIMUM or ExtremumType.MAXIMUM.
		/// </param>
		/// <param name="initialPoint">The initial guess of x.</param>
		/// <param name="coeffGeneral">
		/// A matrix of the coefficients from the constraint equations.
		/// Suposed to hold: ∀ k, coeffGeneral<sub>k1</sub>.x<sub>1</sub> + coeffGeneral<sub>k2</sub>.x<sub>2</sub> ... coeffGeneral<sub>kI</sub>.x<sub>I</sub> >= constGeneral<sub>k</sub>
		/// </param>
		/// <param name="constGeneral">The constants from the constraint equations.</param>
		/// <param name="simpleIndex">
		/// Determines the constant is a lower, upper or no limit of the corespondent x dependance.
		/// s.general = 0 then it is a lower limit, s.general = 2 then it is an upper limit otherwise it is none.
		/// </param>
		/// <param name="lowerBounds">
		/// If <i>simpleIndex[i]</i>==<i>k</i>, then <i>x[i]</i> is only allowed to take values between 
		/// <i>lowerBounds[i]<sub>k</sub></i> and <i>upperBounds[i]<sub>k</sub></i>.
		/// Note that some of these limits can be infinite.
		/// </param>
		/// <param name="projectionTolerance">
		/// Used to determine whether a vector lies in the hyperplane defined by the equality constraints.
		/// </param>
		/// <returns>
		/// Vector that locally optimizes the function subject to the linear constraints.
		/// </returns>
		public double[] LinearConstraintRosen (ExtremumTypes extremumType, double[] initialPoint, 
		double[][] coeffGeneral, double[] constGeneral, 
		int[] simpleIndex, double[] lowerBounds, double projectionTolerance)
		{
		    // The function must also implement Gradient. Otherwise the cast in the implementation
		    // fails and a MultiDimensionalException is thrown.
		    return reference.linearConstraintRosen (extremumType, initialPoint, coeffGeneral, constGeneral,
                simpleIndex, lowerBounds, projectionTolerance);
		}

		/// <summary>
		/// Global extreme search using simulated annealing. Very inefficient, should be used only
		/// as a fallback method.
		/// </summary>
		/// <param name="extremumType">
		/// The type of extreme to be searched.
		/// Can be either ExtremumType.MINIMUM or ExtremumType.MAXIMUM.
		/// </param>
		/// <param name="initialPoint">The initial guess of x.</param>
		/// <param name="annealingSteps">
		/// Number of annealing steps.
		/// </param>
		/// <param name="initialTemperature">
		/// Initial temperature at which the function shoud be optimized.
		/// </param>
		/// <param name="alpha">
		/// Decrease factor of temperature.
		/// </param>
		/// <param name="radius">
		/// Radius of explored space.
		/// </param>
        /// <param name="fractionalTolerance">
        /// Convergence criterion. When reached the values are considered optimal.
        /// </param>
        /// <param name="stepIterations">
        /// The number of iterations after wich we consider the function non-convergent.
        /// </param>
		/// <returns>
		/// x* that optimizes the problem
		/// </returns>
		public double[] GlobalAnnealing (ExtremumTypes extremumType, double[] initialPoint, int annealingSteps, 
			double initialTemperature, double alpha, double radius, double fractionalTolerance, int stepIterations)
		{
		    // Plain simplex annealing that uses function values only.
		    return reference.globalAnnealing (extremumType, initialPoint, annealingSteps, initialTemperature, alpha, radius,
                fractionalTolerance, stepIterations);
		}

		/// <summary>
		/// Global extreme search using simulated annealing multiple times. Not very efficient,
		/// but a lot better than plain simulated annealing (see 
		/// <ref>globalAnnealing(ExtremumType, double[], int, double, double, double, double, int)</ref>.)
		/// </summary>
		/// <param name="extremumType">
		/// The type of extreme to be searched.
		/// Can be either ExtremumType.MINIMUM or ExtremumType.MAXIMUM.
		/// </param>
		/// <param name="initialPoint">The initial guess of x.</param>
		/// <param name="annealingSteps">Number of annealing steps.</param>
		/// <param name="initialTemperature">Initial temperature at which the function shoud be optimized.</param>
		/// <param name="alpha">Decrease factor of temperature.</param>
		/// <param name="bracketingAlgorithm">
		/// Algorithm used for detecting the plateau the root is in.
		/// </param>
		/// <param name="locateAlgorithm">
		/// Algorithm used for searching in the found plateau.
		/// </param>
        /// <param name="minDistance">
        /// The minimum distance a vector will be moved in each iteration. 
        /// Avoids infinite looping in some situations. Also influences convergence speed and accuracy.
        /// Normal range: 0.001 to 1.0, depending on the expected value. 0.01 is a good starting value.
        /// </param>
        /// <param name="bracketingParameter">
		/// Philosophy of growth of the bracketing run. 
        /// Suggested useful default: the golden ratio (1.618).
        /// </param>
        /// <param name="tolerance">
        /// The inferior limit of convergence speed. Low values result in increased accuracy of the result
        /// but increase the run time.
        /// </param>
        /// <param name="maxIterations">
        /// The number of iterations after wich we consider the function non-convergent.
        /// </param>
        /// <param name="fractionalTolerance">
        /// Convergence criterion. When reached the values are considered optimal.
        /// </param>
        /// <param name="algorithmUsed">Iterative method to use for inter-step minimizations.</param>
        /// <returns>
		/// X* that optimizes the problem.
		/// </returns>
		public double[] GlobalAnnealing (ExtremumTypes extremumType, double[] initialPoint, int annealingSteps, 
			double initialTemperature, double alpha, 
			BracketingAlgorithm bracketingAlgorithm, LocateAlgorithm locateAlgorithm, double minDistance, 
			double bracketingParameter, double tolerance, int maxIterations, double fractionalTolerance,
			AnnealingAlgorithmTypes algorithmUsed)
		{
		    // Annealing built from repeated gradient searches. It needs a function that also
		    // implements Gradient.
		    return reference.globalAnnealing (extremumType, initialPoint, annealingSteps, initialTemperature, 
                alpha, bracketingAlgorithm, locateAlgorithm, minDistance, bracketingParameter, tolerance,
                maxIterations, fractionalTolerance, algorithmUsed);
		}

        private partial class MultiDimensionalSolverImplementation
	    {

            /// <summary>
            /// Returned by the one-dimensional seekers when no bracket is found. It then becomes
            /// the step length along the search line.
            /// </summary>
            private const double INF = Double.PositiveInfinity;

	        /// <summary>
	        /// Cap on the evaluation counter of the simplex search. The counter rises by about two
	        /// per reflection and by ndim per shrink.
	        /// </summary>
	        private const int NMAX = 50000;

	        /// <summary>
	        /// A single generator shared by all solver instances, so searches on different threads
	        /// draw from the same object. Every annealing and random-perturbation path reads from
	        /// it.
	        /// </summary>
	        private static Random myRandomGenerator = new Random();

	        /// <summary>
	        /// Added to the denominator of the simplex convergence ratio so that two zero function
	        /// values do not divide zero by zero.
	        /// </summary>
	        private static double TINY = 1.0e-10;


	        /// <summary>
	        /// The function being optimized. Every search reads its dimension from here rather than
	        /// from the length of the starting vector.
	        /// </summary>
	        private MultiDimensionalFunction f = null;



	        /// <summary>
	        /// The default constructor, which does not specify the actual function that should be optimized.
	        /// The <b>SetFunction</b> method must be called in order to set the function to be optimized.
	        /// </summary>
	        public MultiDimensionalSolverImplementation()
	        {
	            // Left null on purpose; setFunction must attach a function before a search.
	            this.f = null;
	        }

	        /// <summary>
	        /// Creates a solver for a multi-dimensional function.
	        /// </summary>
	        /// <param name="f">the function to be optimized.
	        /// </param>
	        public MultiDimensionalSolverImplementation(MultiDimensionalFunction f)
	        {
	            this.f = f;
	        }

	        /// <summary>
	        /// Sets the function to be optimized using this instance of the MultiDimensionalSolver.
	        /// </summary>
	        /// <param name="f">the function to be optimized.</param>
            public virtual void setFunction (MultiDimensionalFunction f)
	        {
	            this.f = f;
	        }

	        /// <summary>
	        /// Does an extreme search in the direction <i>dir</i> (in an <i>N</i> dimensional space), starting from the
	        /// point <i>x</i> (which therefore has <i>N</i> coordinates).
	        /// The function to be optimized is F.
	        /// Returns the resulting point.
	        /// This is a function that should not normally be used explicitly, and there 
	        /// is no guarantee that its semantics or behavior will not be changed in the future.
	        /// Rather it is used internally by the methods that are part of this interface.
	        /// </summary>
	        private double[] lineOptimizeUnidir(double extremumTypeSelector, double[] x, MultiDimensionalFunction f, 
                                   double[] dir, int N,
	                                   BracketingAlgorithm br_alg, LocateAlgorithm loc_alg,
	                                   double mindist, double bparam, double tol, int maxiter)
	        {

	            // dirmax collects the largest absolute component of dir, which is later used to
	            // scale the step.
	            double dirmax = 0;
	            int cTrueDirection = 0;

	            double[] ix = new double[N], lx = new double[N];

	            // Finds the component with the largest magnitude. cTrueDirection records its
	            // index, but the scaling below uses only the magnitude.
	            for (int count = 0; count <= N - 1; count++)
	                if (System.Math.Abs(dir[count]) > dirmax)
	                {
	                    dirmax = System.Math.Abs(dir[count]);
	                    cTrueDirection = count;
	                }

	            // Scales the direction so that its largest component is exactly mindist. Example:
	            // dir (2, -4) and mindist 0.01 give ix (0.005, -0.01). An all-zero dir leaves
	            // dirmax at 0, and every component then becomes NaN.
	            for (int count = 0; count <= N - 1; count++)
	                ix[count] = mindist*dir[count] / dirmax;

	            // Stays NaN if the one-dimensional search fails with either of the first two
	            // exception types. The returned point is then all NaN.
	            double alpha = Double.NaN;

	            // The line x + alpha * ix is presented as a one-variable function. The wrapper
	            // copies ix but keeps x by reference, so x must not change while the search runs.
	            UniDimensionalFunction realfunc = new LineOptimizeUnidir_Implementor(N, x, extremumTypeSelector, ix, f);

                try
	            {
	                // The search starts at alpha = 0, the current point, and runs one-sided
	                // bracketing.
	                alpha = seekExtremeValueUnidir(realfunc, 0, br_alg, loc_alg,
	                                               mindist, bparam, tol, maxiter);
	            }
	            catch (InvalidUniDimensionalFunctionException)
	            {
	            }
	            catch (UniDimensionalException)
	            {
	            }
	            catch (TooManyUniDimensionalIterationsException ex)
	            {
	                // On the iteration limit, the partial step is turned into a point, and that
	                // point travels up inside the multidimensional exception.
	                alpha = ex.PartialResultDouble;
	                for (int count = 0; count <= N - 1; count++)
	                    lx[count] = x[count] + alpha*ix[count];

	                throw new TooManyMultiDimensionalIterationsException(lx);
	            }

	            // If no bracket was found, alpha is INF, and every nonzero component moves to an
	            // infinity.
	            for (int count = 0; count <= N - 1; count++)
	                lx[count] = x[count] + alpha*ix[count];

	            return lx;
	        }

	        /// <summary>
	        /// Does an extreme search in the direction <i>dir</i> (in an <i>N</i> dimensional space), starting from the
	        /// point <i>x</i> (which therefore has <i>N</i> coordinates).
	        /// The function to be optimized is F.
	        /// Returns the resulting point.
	        /// This is a function that should not normally be used explicitly, and there 
	        /// is no guarantee that its semantics or behavior will not be changed in the future.
	        /// Rather it is used internally by the methods that are part of this interface.
	        /// </summary>
            private double[] lineDerivOptimizeUnidir(double extremumTypeSelector, double[] x, Gradient f,
	                                    double[] dir, int N,
	                                    BracketingAlgorithm br_alg, LocateAlgorithm loc_alg, 
	                                    double mindist, double bparam, double tol, int maxiter)
	        {

	            double dirmax = 0;
	            int cTrueDirection = 0;

	            // ix holds the scaled direction; lx holds the returned point.
	            double[] ix = new double[N], lx = new double[N];

	            for (int count = 0; count <= N - 1; count++)
	                if (System.Math.Abs(dir[count]) > dirmax)
	                {
	                    dirmax = System.Math.Abs(dir[count]);
	                    cTrueDirection = count;
	                }

	            // Same scaling as the value-only line search: the largest component of ix becomes
	            // mindist.
	            for (int count = 0; count <= N - 1; count++)
	                ix[count] = mindist*dir[count] / dirmax;

	            double alpha = Double.NaN;

	            // The gradient-aware wrapper lets the locate algorithm use the directional
	            // derivative along ix.
	            UniDimensionalFunction realfunc = new LineDerivOptimizeUnidir_DerivImplementor(N, x, extremumTypeSelector, f, ix);

                try
	            {
	                // One-sided bracketing from alpha = 0.
	                alpha = seekExtremeValueUnidir(realfunc, 0, br_alg, loc_alg,
	                                               mindist, bparam, tol, maxiter);
	            }
	            catch (InvalidUniDimensionalFunctionException)
	            {
	            }
	            catch (UniDimensionalException)
	            {
	            }
	            catch (TooManyUniDimensionalIterationsException ex)
	            {
	                // The partial step is converted to a point before it is rethrown as the
	                // multidimensional exception.
	                alpha = ex.PartialResultDouble;
	                for (int count = 0; count <= N - 1; count++)
	                    lx[count] = x[count] + alpha * ix[count];

	                throw new TooManyMultiDimensionalIterationsException(lx);
	            }

	            for (int count = 0; count <= N - 1; count++)
	                lx[count] = x[count] + alpha*ix[count];

	            return lx;
	        }


	        /// <summary>
	        /// Does an extreme search in the direction <i>dir</i> (in an <i>N</i> dimensional space), starting from the
	        /// point <i>x</i> (which therefore has <i>N</i> coordinates).
	        /// The function to be optimized is F.
	        /// Returns the resulting point.
	        /// This is a function that should not normally be used explicitly, and there 
	        /// is no guarantee that its semantics or behavior will not be changed in the future.
	        /// Rather it is used internally by the methods that are part of this interface.
	        /// </summary>
            private double[] lineOptimizeBidir(double extremumTypeSelector, double[] x, MultiDimensionalFunction f, 
                                  double[] dir, int N, BracketingAlgorithm br_alg, LocateAlgorithm loc_alg,
	                              double mindist, double bparam, double tol, int maxiter)
	        {
	            double dirmax = 0;
	            int cTrueDirection = 0;

	            // ix holds the scaled direction; lx holds the returned point.
	            double[] ix = new double[N], lx = new double[N];

	            for (int count = 0; count <= N - 1; count++)
	                if (System.Math.Abs(dir[count]) > dirmax)
	                {
	                    dirmax = System.Math.Abs(dir[count]);
	                    cTrueDirection = count;
	                }

	            // Largest component of ix becomes mindist. Example: dir (0, 3) and mindist 0.5
	            // give ix (0, 0.5).
	            for (int count = 0; count <= N - 1; count++)
	                ix[count] = mindist*dir[count] / dirmax;

	            double alpha = Double.NaN;

	            UniDimensionalFunction realfunc = new LineOptimizeBidir_Implementor(N, x, extremumTypeSelector, ix, f);

                try
	            {
	                // Two-sided bracketing, so alpha may come back negative, moving against dir.
	                alpha = seekExtremeValueBidir(realfunc, 0, br_alg, loc_alg, mindist, bparam, tol, maxiter);
	            }
	            catch (InvalidUniDimensionalFunctionException)
	            {
	            }
	            catch (UniDimensionalException)
	            {

	            }
	            catch (TooManyUniDimensionalIterationsException ex)
	            {
	                // Partial step of the one-dimensional search that ran out of iterations.
	                alpha = ex.PartialResultDouble;
	                // Components with a zero direction are copied unchanged. When alpha is INF, 0
	                // * INF would otherwise turn them into NaN.
	                for (int count = 0; count <= N - 1; count++)
	                    if (ix[count] == 0)
	                        lx[count] = x[count];
	                    else
	                        lx[count] = x[count] + alpha*ix[count];

	                throw new TooManyMultiDimensionalIterationsException(lx);
	            }

	            // Same zero-direction rule as in the exception path: only coordinates that the
	            // direction touches move.
	            for (int count = 0; count <= N - 1; count++)
	                if (ix[count] == 0)
	                    lx[count] = x[count];
	                else
	                    lx[count] = x[count] + alpha*ix[count];

	            return lx;
	        }

	        /// <summary>
	        /// Returns the step length along the line, or INF when the bracketing algorithm finds
	        /// no bracket and returns null.
	        /// </summary>
	        private double seekExtremeValueUnidir (UniDimensionalFunction f, double x, BracketingAlgorithm br_alg, 
	            LocateAlgorithm loc_alg, double mindist, double bparam, double tol, int maxiter)
	        {
	            Bracket bracket;

	            // Searches for a bracket in one direction only, starting at x with an initial
	            // spacing of mindist that grows by bparam.
	            bracket = br_alg.bracketUnidir(x, f, mindist, bparam);

	            if (bracket != null)
	                return loc_alg.locate(bracket, f, tol, maxiter);

	            // No bracket: callers multiply INF into the direction, which sends the point to
	            // infinity.
	            return INF;
	        }

	        /// <summary>
	        /// Same as seekExtremeValueUnidir, except that the bracket may lie on either side of x.
	        /// </summary>
	        private double seekExtremeValueBidir(PrireTec.Libraries.Math.Optimization.UniDimensional.UniDimensionalFunction f, 
                double x, BracketingAlgorithm br_alg, LocateAlgorithm loc_alg,
	                                    double mindist, double bparam, double tol, int maxiter)
	        {
	            Bracket bracket;

	            // The bracket may lie on either side of x.
	            bracket = br_alg.bracketBidir(x, f, mindist, bparam);

	            if (bracket != null)
	                return loc_alg.locate(bracket, f, tol, maxiter);

	            // No bracket: same INF convention as the one-directional version.
	            return INF;
	        }

	        /// <summary>
	        /// Does an extreme search in the direction <i>dir</i> (in an <i>N</i> dimensional space), starting from the
	        /// point <i>x</i> (which therefore has <i>N</i> coordinates).
	        /// The function to be optimized is F.
            /// Returns the resulting point.
	        /// This is a function that should not normally be used explicitly, and there 
	        /// is no guarantee that its semantics or behavior will not be changed in the future.
	        /// Rather it is used internally by the methods that are part of this interface.
	        /// </summary>
            private double[] lineDerivOptimizeBidir(double extremumTypeSelector, double[] x, Gradient f, 
                                   double[] dir, int N, 
	                               BracketingAlgorithm br_alg, LocateAlgorithm loc_alg,
	                               double mindist, double bparam, double tol, int maxiter)
	        {

	            double dirmax = 0;
	            int cTrueDirection = 0;

	            // ix holds the scaled direction; lx holds the returned point.
	            double[] ix = new double[N], lx = new double[N];

	            for (int count = 0; count <= N - 1; count++)
	                if (System.Math.Abs(dir[count]) > dirmax)
	                {
	                    dirmax = System.Math.Abs(dir[count]);
	                    cTrueDirection = count;
	                }

	            // Largest component of ix becomes mindist.
	            for (int count = 0; count <= N - 1; count++)
	                ix[count] = mindist*dir[count] / dirmax;

	            double alpha = Double.NaN;

	            // The derivative-aware wrapper. It keeps x by reference and copies ix.
	            UniDimensionalFunction realfunc = new LineDerivOptimizeBidir_DerivImplementor(N, x, extremumTypeSelector, f, ix);

                try
	            {
	                // Two-sided bracketing with derivative information available to the locate
	                // step.
	                alpha = seekExtremeValueBidir(realfunc, 0, br_alg, loc_alg, mindist, bparam, tol, maxiter);

	            }
	            catch (InvalidUniDimensionalFunctionException)
	            {
	            }
	            catch (UniDimensionalException)
	            {

	            }
	            catch (TooManyUniDimensionalIterationsException ex)
	            {
	                // Partial step of the one-dimensional search that ran out of iterations.
	                alpha = ex.PartialResultDouble;
	                for (int count = 0; count <= N - 1; count++)
	                    lx[count] = x[count] + alpha*ix[count];

	                throw new TooManyMultiDimensionalIterationsException(lx);
	            }

	            // Unlike lineOptimizeBidir, zero components of ix are not special-cased here.
	            for (int count = 0; count <= N - 1; count++)
	                lx[count] = x[count] + alpha*ix[count];

	            return lx;
	        }

	        /// <summary>
	        /// Nelder-Mead search for a minimum/maximum.
	        /// The function to be optimized is F, p[1..N+1][1..N] is a matrix whose N+1 rows
            /// contain N-dimensional vectors that are vertices of the starting simplex.
	        /// Also inputted are nvar, the dimension of the problem;
            /// ftol, the fractional tolerance to be achieved in the function evaluation.
	        /// On return, p and y contain the coordinates of the points and the function evaluation at these points.
	        /// The user should examine p and y to determine the dimension of the minimum.
	        /// </summary>
        
	        private double[][] amoeba (double[][] p, double[] y, int ndim, double ftol, 
	            MultiDimensionalFunction funk)
	        
	        {
	            // All indices in this method are 1-based. p needs rows 1..ndim+1 with columns
	            // 1..ndim, and y needs entries 1..ndim+1; index 0 is ignored.
	            int i, ihi, ilo, inhi, j, m;
	            // A simplex in ndim dimensions has ndim + 1 vertices.
	            int mpts = ndim + 1;

	            double ypr, lypr, rtol, sum, swap;

	            // Sized ndim + 1 so that the 1-based columns 1..ndim fit. psum[j] is the sum of
	            // column j over all vertices.
	            double[] psum = new double[ndim + 1];

	            // m counts function evaluations against NMAX.
	            m = 0;


	            // Column sums of the vertices. They are kept up to date so that a reflection does
	            // not need to re-add every vertex.
	            for (j = 1; j <= ndim; j++)
	            {
	                sum = 0.0;
	                for (i = 1; i <= mpts; i++) 
	                    sum += p[i][j];

	                psum[j] = sum;
	            }

	            for (;;)
	            {
	                // ilo starts at vertex 1. The two-vertex comparison below seeds ihi and inhi
	                // before the full scan.
	                ilo = 1;
	                // Determine which point is the highest (worst), next - highest, and lowest
	                if (y[1] > y[2])
	                {
	                    ihi = 1;
	                    inhi = 2;
	                }
	                else
	                {
	                    ihi = 2;
	                    inhi = 1;
	                }

	                // A single pass finds the lowest, highest and second-highest values. Ties for
	                // the lowest move ilo to the later vertex because the test uses <=.
	                for (i = 1; i <= mpts; i++)
	                {
	                    if (y[i] <= y[ilo]) 
	                        ilo = i;
	                    if (y[i] > y[ihi])
	                    {
	                        inhi = ihi;
	                        ihi = i;
	                    }
	                    else if (y[i] > y[inhi] && i != ihi) inhi = i;
	                }

	                // Compute the fractional range from highest to lowest and return if satisfactory
	                rtol = 2.0 * System.Math.Abs(y[ihi] - y[ilo]) / (System.Math.Abs(y[ihi]) + System.Math.Abs(y[ilo]) + TINY);

	                // Converged. The best vertex is swapped into row 1, but y is not swapped, so
	                // y[1] need not match p[1] afterwards.
	                if (rtol < ftol) 
	                {
	                    // If returning put the best point in slot 1.
	                    for (i = 1; i <= ndim; i++)
	                    {
	                        swap = p[1][i];
	                        p[1][i] = p[ilo][i];
	                        p[ilo][i] = swap;
	                    }
	                    break;
	                }

	                // Checked only after the convergence test, so a simplex that has already
	                // converged returns even at the cap. On the limit, row 1 is reported, which is
	                // not necessarily the best vertex.
	                if (m >= NMAX)
	                    throw new TooManyMultiDimensionalIterationsException(p[1]);

	                // Charges two evaluations up front; the plain-reflection branch refunds one.
	                m += 2;

	                // Attempt an extrapolation by -1 of the vertex with the highest value:
	                // reflection around centroid
	                ypr = amotry(p, y, psum, ndim, funk, ihi, -1.0);

	                // The reflection beat the best vertex, so a further expansion by 2 is tried in
	                // the same direction.
	                if (ypr <= y[ilo])
	                    // Gives a result better than the best point
	                    // Additional extrapolation by a factor 2
	                    ypr = amotry(p, y, psum, ndim, funk, ihi, 2.0);
	                else if (ypr >= y[inhi])
	                {
	                    // The reflected point is worse than the second highest so look for an intermediate lower point
	                    lypr = y[ihi];

	                    // The 0.5 factor contracts the worst vertex halfway toward the centroid of
	                    // the others.
	                    ypr = amotry(p, y, psum, ndim, funk, ihi, .5);

	                    // The contraction also failed to beat the old worst value, so every vertex
	                    // except the best is shrunk halfway toward it.
	                    if (ypr >= lypr)
	                    {
	                        // Can't seem to get rid of that high point.
	                        // Better contract around the lowest
	                        for (i = 1; i <= mpts; i++)
	                            if (i != ilo)
	                            {
	                                // psum is used as scratch for the new vertex so that it can be
	                                // passed straight to the function. The column sums are rebuilt
	                                // after the shrink.
	                                for (j = 1; j <= ndim; j++)
	                                    p[i][j] = psum[j] = 0.5 * (p[i][j] + p[ilo][j]);

	                                try
	                                {
	                                    // If the function throws, y[i] keeps its old value.
	                                    y[i] = funk.GetValueAtVector(psum);
	                                }
	                                catch (Exception)
	                                {
	                                }
                                    // A NaN value stops the search at once, because NaN would
                                    // break every comparison above.
                                    if (double.IsNaN(y[i])) throw new InvalidMultiDimensionalFunctionException(y[i], psum);
	                            }
	                        // A shrink costs ndim evaluations.
	                        m += ndim;
	                        // Rebuilds the column sums, which the shrink used as scratch space.
	                        for (j = 1; j <= ndim; j++)
	                        {
	                            sum = 0.0F;
	                            for (i = 1; i <= mpts; i++) sum += p[i][j];
	                            psum[j] = sum;
	                        }
	                    }
	                }
	                else --m;
	                // correct the evaluation count
	                // and go back and iterate!
	            }
	            // Row 1 holds the best vertex. The whole simplex is returned.
	            return p;
	        }


	        /// <summary>
	        /// Simulated annealing minimization using the Nelder-Mead amoeba. 
	        /// The function to be optimized is F.
	        /// </summary>
	        private double amebsa (double extremumTypeSelector, MultiDimensionalFunction f, double[][] p, double[] y, int ndim, double[] pb,
	                       double yb, double ftol, int iter, double temptr)
	        {
	            // All indices in this method are 0-based, unlike amoeba.
	            int i, ihi, ilo, j, m, n;
	            int mpts = ndim + 1;
	            // y holds extremumTypeSelector times f, so the method always minimizes.
	            double yhi, ylo, ynhi, yt, ytry, ySave, sum, rtol;
                // ynoerr keeps the worst value before contraction so that the outcome can be
                // compared against it.
                double ynoerr = double.NaN;
	            // psum[j] is the sum of column j over the ndim + 1 vertices.
	            double[] psum = new double[ndim];

	            // ySave = -T. Because Log(NextDouble()) is never positive, ySave times that log is
	            // a nonnegative thermal amount added to each vertex value. Example: T = 2 and a
	            // draw of 0.5 give about +1.386.
	            ySave = -temptr;

	            // Column sums of the vertices. They are kept in step with every vertex
	            // replacement.
	            for (j = 0; j <= ndim - 1; j++)
	            {
	                sum = 0.0F;
	                for (i = 0; i <= mpts - 1; i++) sum += p[i][j];
	                psum[j] = sum;
	            }

	            for (;;)
	            {
	                // ilo and ihi are seeded from vertices 0 and 1 below.
	                ilo = 0;
	                ihi = 1;

	                // Determine which point is the highest (worst), next - highest, and lowest
	                ynhi = ylo = y[0] + ySave*System.Math.Log(myRandomGenerator.NextDouble());
	                yhi = y[1] + ySave*System.Math.Log(myRandomGenerator.NextDouble());
	                // Orders the first two perturbed values so that ylo <= yhi.
	                if (ylo > yhi)
	                {
	                    ihi = 0;
	                    ilo = 1;
	                    ynhi = yhi;
	                    yhi = ylo;
	                    ylo = ynhi;
	                }

	                // Ranks the remaining vertices by their perturbed values, using the same rule
	                // as amoeba.
	                for (i = 2; i <= mpts - 1; i++)
	                {
	                    if ((yt = y[i] + ySave*System.Math.Log(myRandomGenerator.NextDouble())) <= ylo)
	                    {
	                        ilo = i;
	                        ylo = yt;
	                    }
	                    if (yt > yhi)
	                    {
	                        ynhi = yhi;
	                        ihi = i;
	                        yhi = yt;
	                    }
	                    else if (yt > ynhi) ynhi = yt;
	                }

	                // Compute the fractional range from highest to lowest and return if satisfactory
	                rtol = 2.0 * System.Math.Abs(yhi - ylo) / (System.Math.Abs(yhi) + System.Math.Abs(ylo));

	                // iter is the remaining evaluation budget; once it goes negative, the search
	                // stops even if not converged.
	                if (rtol < ftol || iter < 0)
	                {
	                    // If returning put best point and value in slot 1
	                    yt = y[0];
	                    // Unlike amoeba, both the value and the coordinates of the best vertex
	                    // move to slot 0.
	                    y[0] = y[ilo];
	                    y[ilo] = yt;

	                    for (n = 0; n <= ndim - 1; n++)
	                    {
	                        yt = p[0][n];
	                        p[0][n] = p[ilo][n];
	                        p[ilo][n] = yt;
	                    }
	                    break;
	                }

	                // Charges two evaluations for the reflection and a possible follow-up.
	                iter = iter - 2;

	                // Begin a new iteration. First tr to extrapolate by a factor -1
	                // through the face of the simplex accoss from the high point
	                // i.e. reflect the simplex from the high point

	                AmotsaParams myParams = new AmotsaParams();
	                // amotsa reads and updates yb and yhi through this holder; the values are
	                // copied back after each call.
	                myParams.yb = yb;
	                myParams.yhi = yhi;

	                // Reflection of the worst vertex through the opposite face.
	                ytry = amotsa(extremumTypeSelector, p, y, psum, ndim, pb, f, ihi, -1.0, myParams, ySave);

	                // yb may have improved inside amotsa, and pb then holds its point.
	                yb = myParams.yb;
	                yhi = myParams.yhi;

	                // Compared against the perturbed best value, not the raw y.
	                if (ytry <= ylo)
	                {
	                    // It's better than the best point so far, try an additional extrapolation by 2
	                    // in that direction
                        myParams.yb = yb;
                        myParams.yhi = yhi;

	                    // Expansion by a factor of 2 along the reflection direction.
	                    ytry = amotsa(extremumTypeSelector, p, y, psum, ndim, pb, f, ihi, 2.0, myParams, ySave);
                        yb = myParams.yb;
                        yhi = myParams.yhi;
	                }
	                else if (ytry >= ynhi)
	                {
	                    // Appears worse than the second high so look for an
	                    // intermediate lower point
	                    // Suspect the simplex is too big
	                    ynoerr = yhi;
	                    myParams.yb = yb;
	                    myParams.yhi = yhi;

	                    // Contracts the worst vertex halfway toward the opposite face.
	                    ytry = amotsa(extremumTypeSelector, p, y, psum, ndim, pb, f, ihi, 0.5, myParams, ySave);

                        yb = myParams.yb;
                        yhi = myParams.yhi;

	                    // The contraction did not beat the old worst value, so every vertex except
	                    // the best is shrunk halfway toward it.
	                    if (ytry >= ynoerr)
	                    {
	                        // Can't seem to get rid of that high point.
	                        // Try contracting around the lowest one.
	                        for (i = 0; i <= mpts - 1; i++)
	                            if (i != ilo)
	                            {
	                                for (j = 0; j <= ndim - 1; j++)
	                                {
	                                    // psum is used as scratch for the new vertex and is
	                                    // rebuilt after the loop.
	                                    psum[j] = 0.5 * (p[i][j] + p[ilo][j]);
	                                    p[i][j] = psum[j];
	                                }
	                                try
	                                {
	                                    // If the function throws, y[i] keeps its old value.
	                                    y[i] = extremumTypeSelector * f.GetValueAtVector(psum);
	                                }
	                                catch (Exception)
	                                {
	                                }
	                            }
	                        // A shrink costs ndim evaluations from the budget.
	                        iter = iter - ndim;

	                        // Rebuilds the column sums after the scratch use.
	                        for (j = 0; j <= ndim - 1; j++)
	                        {
	                            sum = 0.0F;
	                            for (i = 0; i <= mpts - 1; i++) sum += p[i][j];
	                            psum[j] = sum;
	                        }
	                    }
	                }
	                else
	                    ++iter;
	                // correct the evaluation count for the annealing moves as well
	            }
	            // Returns the best raw value seen. Its coordinates are in pb, which amotsa updates
	            // whenever a trial does not exceed yb.
	            return yb; // the X values for the best point are in the pb vector
	        }

	        /// <summary>
	        /// Euclidean length of the first N components. Example: (3, 4) gives 5.
	        /// </summary>
	        private double norm(double[] x, int N)
	        {
	            double retval = 0;
	            for (int count = 0; count <= N - 1; count++)
	                retval += x[count] * x[count];
	            return System.Math.Sqrt(retval);
	        }

	        /// <summary>
	        /// Powells method search for minimum/maximum.
	        /// Returns the vector that is the result of the search.
	        /// </summary>
	        /// <param name="extremumType">The type of search to do - minimum, maximum.</param>
            /// <param name="x">The value of x as the search begins.</param>
            /// <param name="bracketingAlgorithm">
            /// The algorithm used for bracketing the locate step
            /// </param>
            /// <param name="locateAlgorithm">The algorithm used for locating the extreme value.</param>
            /// <param name="minDistance">The 'delta x' by which the function is shifted each step</param>
            /// <param name="bracketingParameter">The bracketing parameters.</param>
            /// <param name="tolerance">
            /// How near to the extreme value is considered a good result. 
            /// This is just the maximum possible precision, so 1 for example is not a good idea.
            /// </param>
            /// <param name="maxIterations">The maximum number of iterations</param>
            /// <param name="xi">The initial set of directions to move. It will contain the result on return.
            /// </param>
            /// <param name="ftol">Convergence criterion. if reached the values are considered optimal.</param>
            /// <returns>
            /// Returns the result. To be considered valid the value must converge to a limit - 
            /// if not a <see cref="TooManyMultiDimensionalIterationsException" /> exception is thrown.
            /// </returns>
            /// <exception cref="TooManyMultiDimensionalIterationsException" /> if the result is not convergent
            /// and <i>maxIterations</i> was reached.
	        public virtual double[] powell(ExtremumTypes extremumType, double[] x, double[][] xi,
	            BracketingAlgorithm br_alg, LocateAlgorithm loc_alg,
	            double mindist, double bparam, double tol, int maxiter, double ftol)
	        {
	            // n comes from the function, not from x.Length. A null x leaves n at 0, and the
	            // loop ends on its first convergence test.
	            int n = 0;
	            if (x != null)
	                n = f.GetNoDimensions();

	            int i, j;
	            double del, fp, t;
	            double fptt = double.NaN;

	            // pt is the point at the start of a sweep, ptt the extrapolated point, and xit the
	            // current direction.
	            double[] pt = new double[n], ptt = new double[n];

	            double[] xit = new double[n];

	            // A factor of 1 or -1. Multiplying every value by it turns a maximum search into a
	            // minimum search.
	            double extremumTypeSelector = getExtremumTypeSelector(extremumType);

	            double[] p;
	            double val = double.NaN;

	            // Works on a copy, so the caller's x is not modified. xi, by contrast, is updated
	            // in place.
	            double[] xn = new double[n];

	            for (i = 0; i <= n - 1; i++) xn[i] = x[i];

	            try
	            {
	                // If the function throws, val stays NaN. Every later comparison with NaN is
	                // then false.
	                val = extremumTypeSelector * f.GetValueAtVector(x);
	            }
	            catch (Exception)
	            {
	            }

	            for (j = 0; j <= n - 1; j++) pt[j] = xn[j];

	            for (int count = 1;; count++)
	            {
	                // fp is the value at the start of this sweep.
	                fp = val;

	                // ibig records which direction gave the largest single decrease, and del
	                // records that decrease. ibig stays -1 if no direction improved.
	                int ibig = -1;
	                del = 0.0;
	                for (i = 0; i <= n - 1; i++)
	                {
	                    // The directions are the columns of xi, not its rows.
	                    for (j = 0; j <= n - 1; j++) xit[j] = xi[j][i];

	                    fptt = val;

	                    try
	                    {
	                        // The inner line search has a fixed cap of 100 iterations; maxiter
	                        // limits only the outer sweeps.
	                        p = lineOptimizeBidir(extremumTypeSelector, xn, f, xit, n, br_alg, loc_alg, mindist, bparam, tol, 100);
	                    }
	                    catch (TooManyMultiDimensionalIterationsException tmie)
	                    {
	                        // A line search that hits its limit still advances the point to its
	                        // partial result.
	                        p = tmie.PartialResultArray;
	                    }

	                    try
	                    {
	                        // If the evaluation throws, val keeps its previous value.
	                        val = extremumTypeSelector * f.GetValueAtVector(p);
	                    }
	                    catch (Exception)
	                    {
	                    }

	                    for (int jj = 0; jj <= n - 1; jj++)
	                        xn[jj] = p[jj];

	                    if ((fptt - val) > del)
	                    {
	                        del = fptt - val;
	                        ibig = i;
	                    }
	                }

	                // Relative decrease over the whole sweep. Example: fp = 10, val = 9.999 and
	                // ftol = 1e-3 give 0.002 <= 0.019999, so the search returns. The 1e-25 term
	                // lets two zero values converge.
	                if (2.0 * (fp - val) <= ftol * (System.Math.Abs(fp) + System.Math.Abs(val)) + 1e-25)
	                    return xn;


	                // Checked after the convergence test, so the final sweep may still return
	                // normally.
	                if (count == maxiter)
	                    throw new TooManyMultiDimensionalIterationsException(xn);

	                // The net move of the sweep becomes a candidate direction; ptt lies one more
	                // such move beyond xn.
	                for (j = 0; j <= n - 1; j++)
	                {
	                    ptt[j] = 2.0 * xn[j] - pt[j];
	                    xit[j] = xn[j] - pt[j];
	                    pt[j] = xn[j];
	                }

	                try
	                {
	                    // If the evaluation throws, fptt keeps the value from the last direction
	                    // of the sweep.
	                    fptt = extremumTypeSelector * f.GetValueAtVector(ptt);
	                }
	                catch (Exception)
	                {
	                }
	                // The new direction is considered only if the extrapolated point improves on
	                // the start of the sweep.
	                if (fptt < fp)
	                {
	                    // Decides whether replacing direction ibig with the net move is
	                    // worthwhile. A negative argument makes a square root NaN, t < 0 is then
	                    // false, and the directions stay unchanged.
	                    t = 2.0 * (fp - 2.0 * val + fptt) * System.Math.Sqrt(fp - val - del) - del * System.Math.Sqrt(fp - fptt);
	                    if (t < 0.0)
	                    {
	                        try
	                        {
	                            // Moves along the net direction before it enters the set.
	                            p = lineOptimizeBidir(extremumTypeSelector, xn, f, xit, n, br_alg, loc_alg,
	                                                  mindist, bparam, tol, 100);
	                        }
	                        catch (TooManyMultiDimensionalIterationsException tmie)
	                        {
	                            p = tmie.PartialResultArray;
	                        }

	                        try
	                        {
	                            val = extremumTypeSelector * f.GetValueAtVector(p);
	                        }
	                        catch (Exception)
	                        {
	                        }
	                        for (int jj = 0; jj <= n - 1; jj++)
	                            xn[jj] = p[jj];

	                        // The direction of largest decrease is dropped: the last column moves
	                        // into its slot, and the net move becomes the last column.
	                        for (j = 0; j <= n - 1; j++)
	                        {
	                            xi[j][ibig] = xi[j][n - 1];
	                            xi[j][n - 1] = xit[j];
	                        }
	                    }
	                }
	            }

	        }

	        /// <summary>
	        /// Steepest descent deriv. Search.
            /// Returns the vector that is the result of the search.
	        /// </summary>
	        /// <param name="extremumType">The type of search to do - minimum, maximum.</param>
            /// <param name="x">The value of x as the search begins.</param>
            /// <param name="bracketingAlgorithm">
            /// The algorithm used for bracketing the locate step
            /// </param>
            /// <param name="locateAlgorithm">The algorithm used for locating the extreme value.</param>
            /// <param name="minDistance">The 'delta x' by which the function is shifted each step</param>
            /// <param name="bracketingParameter">The bracketing parameters.</param>
            /// <param name="tolerance">
            /// How near to the extreme value is considered a good result. 
            /// This is just the maximum possible precision, so 1 for example is not a good idea.
            /// </param>
            /// <param name="maxIterations">The maximum number of iterations</param>
            /// <param name="fractionalTolerance">Convergence criterion. if reached the values are considered optimal.</param>
            /// <returns>
            /// Returns the result. To be considered valid the value must converge to a limit - 
            /// if not a <see cref="TooManyMultiDimensionalIterationsException" /> exception is thrown.
            /// </returns>
            /// <exception cref="TooManyMultiDimensionalIterationsException" /> if the result is not convergent
            /// and <i>maxIterations</i> was reached.
	        public virtual double[] derivSteepestDescent (ExtremumTypes extremumType, double[] x, 
                BracketingAlgorithm br_alg, LocateAlgorithm loc_alg,
	            double mindist, double bparam, double tol, int maxiter, double ftol)
	        {
	            // randomiter = 0 selects the plain gradient path. globalAnnealing passes a
	            // temperature here instead.
	            return derivSteepestDescent(extremumType, x, br_alg, loc_alg, mindist, bparam, tol, maxiter, ftol, 0);
	        }

	        private double[] derivSteepestDescent(ExtremumTypes extremumType, double[] x, 
                BracketingAlgorithm br_alg, LocateAlgorithm loc_alg,
	            double mindist, double bparam, double tol, int maxiter, double ftol, double randomiter)
	        {
	            // n comes from the function. A null x gives n = 0.
	            int n = 0;
	            if (x != null)
	                n = f.GetNoDimensions();

	            int j;
	            double fp, t, val = double.NaN;

	            double extremumTypeSelector = getExtremumTypeSelector(extremumType);

	            double[] g = new double[n], hdg = new double[n], xi = new double[n], p;

	            double[] pt = new double[n];

	            double[] sh = new double[n];

	            double[] pnew;

	            // pt keeps the last accepted point; it is reported if the first line search fails.
	            for (j = 0; j <= n - 1; j++) pt[j] = x[j];

	            for (int count = 1;; count++)
	            {
	                // Deterministic path: a line search along the negative gradient.
	                if (randomiter == 0)
	                {
	                    try
	                    {
	                        // Exceptions propagate to the caller.
	                        val = extremumTypeSelector * f.GetValueAtVector(x);
	                    }
	                    catch (Exception)
	                    {
	                        throw; // rethrown
	                    }
	                    fp = val;
	                    try
	                    {
	                        // The function must also implement Gradient, or this cast throws
	                        // InvalidCastException.
	                        g = ((Gradient) (object) f).GetGradientAtVector(x);
	                    }
	                    catch (Exception)
	                    {
	                        throw; // rethrown
	                    }
	                    // For a minimum the move goes down the gradient. A maximum search uses
	                    // values scaled by -1 along this same raw-gradient direction.
	                    for (j = 0; j <= n - 1; j++)
	                        xi[j] = -g[j];

	                    try
	                    {
	                        // Two-sided search along the negative gradient with a fixed cap of 100
	                        // iterations. Any failure is reported as hitting the iteration limit
	                        // at pt.
	                        p = lineDerivOptimizeBidir(extremumTypeSelector, x, ((Gradient) (object) f), xi, n,
	                                                   br_alg, loc_alg,
	                                                   mindist, bparam, tol, 100);
	                    }
	                    catch (Exception)
	                    {
	                        throw new TooManyMultiDimensionalIterationsException(pt);
	                    }
	                    // Checked before the convergence test, so the iteration that reaches
	                    // maxiter throws even if it would have converged.
	                    if (count == maxiter)
	                        throw new TooManyMultiDimensionalIterationsException(x);

	                    try
	                    {
	                        val = extremumTypeSelector * f.GetValueAtVector(p);
	                        // Relative change in value. Example: val = 4.0001, fp = 4 and ftol =
	                        // 1e-4 give 0.0002 <= 0.00080001, so the loop stops and x is returned.
	                        if (2.0 * System.Math.Abs(val - fp) <= ftol * (System.Math.Abs(val) + System.Math.Abs(fp)) + 1e-25)
	                            break;


	                        // x is the caller's array and is overwritten in place.
	                        for (int jj = 0; jj <= n - 1; jj++)
	                            x[jj] = p[jj];
	                        fp = val;
	                    }
	                    catch (Exception)
	                    {
	                        throw;
	                    }
	                    try
	                    {
	                        g = ((Gradient) (object) f).GetGradientAtVector(x);
	                    }
	                    catch (Exception)
	                    {
	                        throw; // rethrown
	                    }
	                    t = 0.0;
	                    for (j = 0; j <= n - 1; j++)
	                    {
	                        xi[j] = g[j];
	                        hdg[j] = g[j];
	                    }
                       
	                    // xi overwrites the copy made just above; only hdg keeps the raw gradient.
	                    for (j = 0; j <= n - 1; j++)
	                        xi[j] = -g[j];
	                    // A zero gradient means a stationary point, so the loop stops.
	                    if (norm(xi, n) == 0d) break;

	                    for (j = 0; j <= n - 1; j++) pt[j] = x[j];
	                }
	                else
	                {
	                    // Random path, used by annealing: t receives a draw, and g becomes x
	                    // shifted by up to ±0.5 in each coordinate.
	                    t = myRandomGenerator.NextDouble();
	                    g = new double[n];
	                    for (int ii = 0; ii <= n - 1; ii++)
	                        g[ii] = x[ii] + (myRandomGenerator.NextDouble() - 0.5);

	                    try
	                    {
	                        val = extremumTypeSelector * f.GetValueAtVector(g);
	                    }
	                    catch (Exception)
	                    {
	                    }
	                    fp = val;
	                    // hdg refers to the random point itself, which the sign test below reads
	                    // in place of a gradient.
	                    hdg = g;
	                    xi = new double[n];
	                    // The direction runs from x to the random point.
	                    for (j = 0; j <= n - 1; j++) xi[j] = g[j] - x[j];
	                }

	                // Unit direction. Example: xi (3, 4) gives sh (0.6, 0.8). A zero xi divides by
	                // zero; the deterministic path avoids this through the break above.
	                for (j = 0; j <= n - 1; j++)
	                    sh[j] = xi[j] / (0.0F + norm(xi, n));

	                // The random path starts its line search from pt, not from x.
	                if (randomiter == 0)
	                    p = x;
	                else p = pt;

	                try
	                {
	                    // One-sided search along sh. Any failure is reported as hitting the
	                    // iteration limit at x.
	                    pnew = lineOptimizeUnidir(extremumTypeSelector, p, f, sh, n, br_alg, loc_alg, mindist, bparam, tol, 100);
	                }
	                catch (Exception)
	                {
	                    throw new TooManyMultiDimensionalIterationsException(x);
	                }

	                try
	                {
	                    g = ((Gradient) (object) f).GetGradientAtVector(pnew);
	                }
	                catch (Exception)
	                {
	                    throw;
	                }
	                double sum = 0.0;

	                // Dot product of the previous direction reference with the gradient at the new
	                // point.
	                for (j = 0; j <= n - 1; j++) sum += hdg[j] * g[j];
	                // A nonnegative product ends the search with pnew; only a negative product
	                // continues from pnew.
	                if (sum >= 0.0 || sum == 0d)
	                {
	                    return pnew;
	                }

	                for (int jj = 0; jj <= n - 1; jj++)
	                    x[jj] = pnew[jj];
	            }
	            // Reached only through a break; x holds the last accepted point.
	            return x;
	        }


	        /// <summary>
	        /// Fletcher Powells deriv. Search.
	        /// Returns the vector that is the result of the search.
	        /// </summary>
	        /// <param name="extremumType">The type of search to do - minimum, maximum.</param>
            /// <param name="x">The value of x as the search begins.</param>
            /// <param name="bracketingAlgorithm">
            /// The algorithm used for bracketing the locate step
            /// </param>
            /// <param name="locateAlgorithm">The algorithm used for locating the extreme value.</param>
            /// <param name="minDistance">The 'delta x' by which the function is shifted each step</param>
            /// <param name="bracketingParameter">The bracketing parameters.</param>
            /// <param name="tolerance">
            /// How near to the extreme value is considered a good result. 
            /// This is just the maximum possible precision, so 1 for example is not a good idea.
            /// </param>
            /// <param name="maxIterations">The maximum number of iterations</param>
            /// <param name="fractionalTolerance">Convergence criterion. if reached the values are considered optimal.</param>
            /// <returns>
            /// Returns the result. To be considered valid the value must converge to a limit - 
            /// if not a <see cref="TooManyMultiDimensionalIterationsException" /> exception is thrown.
            /// </returns>
            /// <exception cref="TooManyMultiDimensionalIterationsException" /> if the result is not convergent
            /// and <i>maxIterations</i> was reached.
	        public virtual double[] derivFletcherPowell (ExtremumTypes extremumType, double[] x, 
	            BracketingAlgorithm br_alg, LocateAlgorithm loc_alg, 
                double mindist, double bparam, double tol, int maxiter, double ftol)
	        {
	            // randomiter = 0 selects the plain path.
	            return derivFletcherPowell(extremumType, x, br_alg, loc_alg, mindist, bparam, tol, maxiter, ftol, 0);
	        }

	        private double[] derivFletcherPowell (ExtremumTypes extremumType, double[] x, 
                BracketingAlgorithm br_alg,
	            LocateAlgorithm loc_alg, double mindist, double bparam, double tol, int maxiter, double ftol, double randomiter)
	        {

	            // n comes from the function. A null x gives n = 0, and then g[n - 1] below fails.
	            int n = 0;
	            if (x != null)
	                n = f.GetNoDimensions();

	            int i, its, j;
	            double den, fac, fad, fae, fp, stpmax, sum, sumdg, sumxi, temp, test;
	            double fret = double.NaN;
	            int k;

	            double sfmt, sumdx2 = 0.0;
	            double extremumTypeSelector = getExtremumTypeSelector(extremumType);

	            double val;

	            double valmax;

	            double[] dg = new double[n];

	            double[] g = new double[n], hdg = new double[n], p = new double[n];

	            double[] pnew = new double[n], xi = new double[n];

	            // Inverse-Hessian approximation, stored row-major: entry (i, j) is at i * n + j.
	            // It starts as the identity.
	            double[] hessin = new double[n * n];

	            double[] v = new double[n];

	            double[] gnew = new double[n];

	            double[] difference = new double[n];

	            double[] difference2 = new double[n];

	            double[] sh = new double[n];

	            // xn first refers to the caller's x. After the first line search it refers to the
	            // result of that search.
	            double[] xn = x;

	            try
	            {
	                val = extremumTypeSelector * f.GetValueAtVector(x);
	            }
	            catch (Exception)
	            {
	                throw; // rethrown
	            }

	            try
	            {
	                g = ((Gradient) (object) f).GetGradientAtVector(x);
	            }
	            catch (Exception)
	            {
	                throw; // rethrown
	            }

	            sum = 0.0;
	            // valmax is assigned but not read later in this method.
	            valmax = System.Math.Abs(val);
	            for (i = 0; i <= n - 1; i++)
	            {
	                // Identity start, so the first step goes along the negative gradient.
	                hessin[i * n + i] = 1.0;
	                xi[i] = -g[i];

	                sum += x[i] * x[i];
	            }
	            fp = val;
	            fac = fad = fae = 0.0;
	            // stpmax is computed but not used later in this method.
	            stpmax = 10.0 * System.Math.Sqrt(sum) + 1e-25;

	            // its starts at 1 and only grows, so the loop ends only through break or
	            // exception; the iteration that reaches maxiter throws.
	            for (its = 1; its > 0; ++its)
	            {
	                // Random path for annealing: the direction points from x to a random point
	                // within ±0.5 per coordinate.
	                if (randomiter != 0)
	                {
	                    val = myRandomGenerator.NextDouble();
	                    g = new double[n];
	                    for (int ii = 0; ii <= n - 1; ii++)
	                        g[ii] = x[ii] + (myRandomGenerator.NextDouble() - 0.5);

	                    try
	                    {
	                        val = extremumTypeSelector * f.GetValueAtVector(g);
	                    }
	                    catch (Exception)
	                    {
	                    }
	                    fp = val;
	                    hdg = g;
	                    xi = new double[n];

	                    for (k = 0; k <= n - 1; k++)
	                    {
	                        xi[k] = g[k] - x[k];
	                    }
	                }

	                // check that the direction is not 0, or perpendicular to the gradient
	                for (i = 0, sum = 0; i < n; i++)
	                    sum += xi[i] * xi[i];

	                // On the deterministic path, a direction no longer than a tenth of the last
	                // gradient component, such as a zero direction at a zero gradient, is reported
	                // as hitting the iteration limit.
	                if (randomiter == 0 && System.Math.Sqrt(sum) <= g[n-1] / 10)
	                    throw new TooManyMultiDimensionalIterationsException(x);

	                for (i = 0; i <= n - 1; i++) p[i] = x[i];

	                // Unit-length copy of xi. The line search then rescales it so that its largest
	                // component is mindist.
	                for (j = 0; j <= n - 1; j++) sh[j] = xi[j] / (0.0F + norm(xi, n));

	                try
	                {
	                    // One-sided search with a fixed cap of 100 iterations. Any failure is
	                    // reported as hitting the iteration limit at x.
	                    pnew = lineOptimizeUnidir(extremumTypeSelector, p, f, sh, n, br_alg, loc_alg, mindist, bparam, tol, 100);
	                }
	                catch (Exception)
	                {
	                    throw new TooManyMultiDimensionalIterationsException(x);
	                }
	                xn = pnew;

	                try
	                {
	                    gnew = ((Gradient) (object) f).GetGradientAtVector(xn);
	                }
	                catch (Exception)
	                {
	                    throw;
	                }

	                // sum is the squared length of the step just taken.
	                sum = 0;
	                for (j = 0; j <= n - 1; j++)
	                {
	                    difference[j] = xn[j] - x[j];
	                    sum += difference[j] * difference[j];
	                }

	                // den is the decrease in value along the step, in minimization sign.
	                den = extremumTypeSelector * (val - f.GetValueAtVector(xn));
	                // Stops when the squared step length and the decrease agree to within ftol,
	                // relative to their sum. Example: sum = 1 and den = 1.0001 give about 5e-5.
	                if (System.Math.Abs((sum - den) / (sum + den)) <= ftol)
	                    break;

	                for (i = 0; i <= n - 1; i++)
	                {
	                    difference[i] = xn[i] - x[i];
	                    // dg and difference2 both hold the change in gradient over the step.
	                    difference2[i] = (dg[i] = gnew[i] - g[i]);
	                }

	                sumdx2 = 0;
	                sumxi = 0;
	                sum = 0.0;
	                sumdg = 0.0;
	                for (i = 0; i <= n - 1; i++)
	                {
	                    sum += difference[i] * difference2[i];

	                    double sum2 = 0.0;
	                    for (j = 0; j <= n - 1; j++)
	                        sum2 += hessin[i * n + j] * difference2[j];

	                    v[i] = sum2;
	                    sumdg += sum2 * difference2[i];
	                    sumdx2 += difference[i] * difference[i];
	                    sumxi += xi[i] * xi[i];
	                }

	                // A zero step or zero curvature product would divide by zero below, so the
	                // loop stops.
	                if (sumdx2 * sumdg == 0)
	                    break;

	                // sfmt is computed but not used later in this method.
	                sfmt = System.Math.Sqrt(1/(sumdx2 * sumdg));
	                // Stops when the step length times the direction length is at most 1e-4.
	                if (System.Math.Sqrt(sumdx2 * sumxi) <= 1.0E-4)
	                    break;

	                // Davidon-Fletcher-Powell update of each entry: plus the step outer product over
	                // sum, minus the outer product of v over sumdg.
	                for (i = 0; i <= n - 1; i++)
	                {
	                    for (j = 0; j <= n - 1; j++)
	                        hessin[i * n + j] += difference[i] * difference[j] / sum - v[i] * v[j] / sumdg;
	                }
	                // The next direction is the updated approximation applied to the new gradient,
	                // negated, as the first direction is.
	                for (i = 0; i <= n - 1; i++)
	                {
	                    double sum2 = 0;

	                    for (j = 0; j <= n - 1; j++)
	                        sum2 += hessin[i * n + j] * gnew[j];

	                    xi[i] = -sum2;
	                }

	                // Accepts the step: the new gradient and point become current, and the
	                // caller's x is overwritten.
	                for (i = 0; i <= n - 1; i++)
	                {
	                    g[i] = gnew[i];
	                    x[i] = xn[i];
	                }

	                if (its == maxiter)
	                    throw new TooManyMultiDimensionalIterationsException(x);
	            }

	            return xn;
	        }


	        /// <summary>
	        /// BFGS deriv. Search.
	        /// Returns the vector that is the result of the search.
	        /// </summary>
	        /// <param name="extremumType">The type of search to do - minimum, maximum.</param>
            /// <param name="x">The value of x as the search begins.</param>
            /// <param name="bracketingAlgorithm">
            /// The algorithm used for bracketing the locate step
            /// </param>
            /// <param name="locateAlgorithm">The algorithm used for locating the extreme value.</param>
            /// <param name="minDistance">The 'delta x' by which the function is shifted each step</param>
            /// <param name="bracketingParameter">The bracketing parameters.</param>
            /// <param name="tolerance">
            /// How near to the extreme value is considered a good result. 
            /// This is just the maximum possible precision, so 1 for example is not a good idea.
            /// </param>
            /// <param name="maxIterations">The maximum number of iterations</param>
            /// <param name="fractionalTolerance">Convergence criterion. if reached the values are considered optimal.</param>
            /// <returns>
            /// Returns the result. To be considered valid the value must converge to a limit - 
            /// if not a <see cref="TooManyMultiDimensionalIterationsException" /> exception is thrown.
            /// </returns>
            /// <exception cref="TooManyMultiDimensionalIterationsException" /> if the result is not convergent
            /// and <i>maxIterations</i> was reached.
	        public virtual double[] derivBFGS (ExtremumTypes extremumType, double[] x, 
	            BracketingAlgorithm br_alg, LocateAlgorithm loc_alg, 
	            double mindist, double bparam, double tol, int maxiter, double ftol)
	        {
	            // randomiter = 0 selects the plain path.
	            return derivBFGS(extremumType, x, br_alg, loc_alg, mindist, bparam, tol, maxiter, ftol, 0);
	        }

	        private double[] derivBFGS (ExtremumTypes extremumType, double[] x, 
                BracketingAlgorithm br_alg,
	            LocateAlgorithm loc_alg, double mindist, double bparam, double tol, int maxiter, 
	            double ftol, double randomiter)
	        {

	            // n comes from the function. A null x gives n = 0, and then g[n - 1] below fails.
	            int n = 0;
	            if (x != null)
	                n = f.GetNoDimensions();

	            int i, its, j;
	            double fac, fad, fae, fp, stpmax, sum, sumdg, sumxi, temp, test;
	            double fret = double.NaN;
	            int k;

	            double sfmt, sumdx2 = 0.0;
	            double extremumTypeSelector = getExtremumTypeSelector(extremumType);

	            double val;

	            double valmax;

	            double[] dg = new double[n];

	            double[] g = new double[n], hdg = new double[n], p = new double[n];

	            double[] pnew = new double[n], xi = new double[n];

	            // Inverse-Hessian approximation, stored row-major. hessout receives each update so
	            // that the whole update reads only old entries.
	            double[] hessin = new double[n * n];

	            double[] hessout = new double[n * n];

	            double[] v = new double[n];

	            double[] gnew = new double[n];

	            double[] difference = new double[n];

	            double[] difference2 = new double[n];

	            double[] sh = new double[n];

	            double[] xn = x;

	            try
	            {
	                val = extremumTypeSelector * f.GetValueAtVector(x);
	            }
	            catch (Exception)
	            {
	                throw; //rethrown
	            }

	            try
	            {
	                g = ((Gradient) (object) f).GetGradientAtVector(x);
	            }
	            catch (Exception)
	            {
	                throw; // rethrown
	            }

	            sum = 0.0;
	            valmax = System.Math.Abs(val);
	            for (i = 0; i <= n - 1; i++)
	            {
	                // Identity start, so the first step goes along the negative gradient.
	                hessin[i * n + i] = 1.0;
	                xi[i] = -g[i];
	                sum += x[i] * x[i];

	                if (valmax < System.Math.Abs(x[i])) valmax = System.Math.Abs(x[i]);
	            }
	            fp = val;
	            fac = fad = fae = 0.0;
	            stpmax = 10.0 * System.Math.Sqrt(sum) + 1E-25;

	            // Runs until a return or exception; the iteration that reaches maxiter throws.
	            for (its = 1; its > 0; ++its)
	            {
	                // Random path for annealing; the direction points toward a random point within
	                // ±0.5 per coordinate.
	                if (randomiter != 0)
	                {
	                    val = myRandomGenerator.NextDouble();
	                    g = new double[n];
	                    for (int ii = 0; ii <= n - 1; ii++)
	                        g[ii] = x[ii] + (myRandomGenerator.NextDouble() - 0.5);

	                    try
	                    {
	                        val = extremumTypeSelector * f.GetValueAtVector(g);
	                    }
	                    catch (Exception)
	                    {
	                    }
	                    fp = val;
	                    hdg = g;
	                    xi = new double[n];

	                    for (k = 0; k <= n - 1; k++)
	                        xi[k] = g[k] - x[k];
	                }

	                // check that the direction is not 0, or perpendicular to the gradient
	                for (i = 0, sum = 0; i < n; i++) // simple vectorial product
	                    sum += xi[i] * xi[i];

	                // On the deterministic path, a direction no longer than a tenth of the last
	                // gradient component, such as a zero direction at a zero gradient, is reported
	                // as hitting the iteration limit.
	                if (randomiter == 0 && System.Math.Sqrt(sum) <= g[n-1] / 10)
	                    throw new TooManyMultiDimensionalIterationsException(x);

	                for (i = 0; i <= n - 1; i++) p[i] = x[i];

	                // Unit-length copy of xi passed to the line search.
	                for (j = 0; j <= n - 1; j++) sh[j] = xi[j] / (0.0F + norm(xi, n));

	                try
	                {
	                    // One-sided search with a fixed cap of 100 iterations. Any failure is
	                    // reported as hitting the iteration limit at x.
	                    pnew = lineOptimizeUnidir(extremumTypeSelector, p, f, sh, n, br_alg, loc_alg, mindist, bparam, tol, 100);
	                }
	                catch (Exception)
	                {
	                    throw new TooManyMultiDimensionalIterationsException(x);
	                }
	                xn = pnew;


	                // Every n iterations the approximation returns to the identity. With n = 1,
	                // this happens on every iteration.
	                if (its % n == 0) 
	                {
	                    // occasionally reset the Hessian matrix to I
	                    for (i = 0; i <= n - 1; i++)
	                        for (j = 0; j <= n - 1; j++)
	                            hessin[i * n + j] = (i != j) ? 0.0F : 1.0F;
	                }

	                try
	                {
	                    gnew = ((Gradient) (object) f).GetGradientAtVector(xn);
	                }
	                catch (Exception)
	                {
	                    throw; // rethrown
	                }

	                sum = 0;

	                for (j = 0; j <= n - 1; j++)
	                {
	                    difference[j] = xn[j] - x[j];
	                    sum += difference[j] * difference[j];
	                }
                    
	                // Stops when the squared step length falls below tol. Example: tol = 1e-8
	                // stops once the step is shorter than 1e-4.
	                if (sum < tol)
	                    return xn;

	                for (i = 0; i <= n - 1; i++)
	                {
	                    difference[i] = xn[i] - x[i];
	                    difference2[i] = (dg[i] = gnew[i] - g[i]);
	                }

	                temp = 0.0;
	                // The squared length of the gradient change is computed here, but sum is
	                // reassigned before it is read.
	                for (i = 0, sum = 0; i < n; i++)
	                    sum += difference2[i] * difference2[i];

	                // v is the old approximation applied to the gradient change.
	                for (i = 0; i <= n - 1; i++)
	                {
	                    double sum2 = 0.0;

	                    for (j = 0; j <= n - 1; j++)
	                        sum2 += hessin[i * n + j] * difference2[j];

	                    v[i] = sum2;
	                }
	              
	                sumdx2 = sumdg = sumxi = 0.0;
	                for (i = 0, sumdx2 = 0.0, sumdg = 0.0; i < n; i++)
	                {
	                    sumdx2 += difference[i] * difference[i];
	                    sumdg += v[i] * difference2[i];

	                    sumxi += xi[i] * xi[i];
	                }


	                // The absolute value keeps the square root real whatever the sign of the
	                // curvature product.
	                sfmt = System.Math.Sqrt(System.Math.Abs(sumdg * sumdx2));
	                // A zero step would divide by zero, so the factor becomes 0 and the update
	                // reduces to a copy of hessin.
	                double sff = (sumdx2 == 0) ? 0 : (1/sumdx2);

	                for (i = 0; i <= n - 1; i++)
	                {
	                    for (j = 0; j <= n - 1; j++)
	                        hessout[i * n + j] = hessin[i * n + j] + sff * sff * sfmt *
	                                             (hessin[i * n + j] - v[i] * v[j]) -
	                                             sff * (hessin[i * n + j] - v[i] * v[j]);

	                    // The next direction uses the old hessin, because the copy from hessout
	                    // happens after this loop.
	                    sum = 0.0;
	                    for (j = 0; j <= n - 1; j++)
	                        sum += hessin[i * n + j] * difference2[j];

	                    xi[i] = sum;
	                }

	                // Copies the update back only after every row is built, so no row reads partly
	                // updated entries.
	                for (int jj = 0; jj <= n - 1; jj++)
	                    for (int ii = 0; ii <= n - 1; ii++)
	                        hessin[ii * n + jj] = hessout[ii * n + jj];

	                // Accepts the step and overwrites the caller's x.
	                for (i = 0; i <= n - 1; i++)
	                {
	                    g[i] = gnew[i];
	                    x[i] = xn[i];
	                }

	                if (its == maxiter)
	                    throw new TooManyMultiDimensionalIterationsException(x);
	            }

	            return xn;
	        }


	        /// <summary>
	        /// Polak-Riviere deriv. Search.
	        /// Returns the vector that is the result of the search.
	        /// </summary>
	        /// <param name="extremumType">The type of search to do - minimum, maximum.</param>
            /// <param name="x">The value of x as the search begins.</param>
            /// <param name="bracketingAlgorithm">
            /// The algorithm used for bracketing the locate step
            /// </param>
            /// <param name="locateAlgorithm">The algorithm used for locating the extreme value.</param>
            /// <param name="minDistance">The 'delta x' by which the function is shifted each step</param>
            /// <param name="bracketingParameter">The bracketing parameters.</param>
            /// <param name="tolerance">
            /// How near to the extreme value is considered a good result. 
            /// This is just the maximum possible precision, so 1 for example is not a good idea.
            /// </param>
            /// <param name="maxIterations">The maximum number of iterations</param>
            /// <param name="fractionalTolerance">Convergence criterion. if reached the values are considered optimal.</param>
            /// <returns>
            /// Returns the result. To be considered valid the value must converge to a limit - 
            /// if not a <see cref="TooManyMultiDimensionalIterationsException" /> exception is thrown.
            /// </returns>
            /// <exception cref="TooManyMultiDimensionalIterationsException" /> if the result is not convergent
            /// and <i>maxIterations</i> was reached.
	        public virtual double[] derivPolakRiviere (ExtremumTypes extremumType, double[] x, 
	            BracketingAlgorithm br_alg, LocateAlgorithm loc_alg, 
	            double mindist, double bparam, double tol, int maxiter, double ftol)
	        {
	            // randomiter = 0 selects the plain path.
	            return derivPolakRiviere(extremumType, x, br_alg, loc_alg, mindist, bparam, tol, maxiter, ftol, 0);
	        }

	        private double[] derivPolakRiviere (ExtremumTypes extremumType, double[] x, 
                BracketingAlgorithm br_alg,
	            LocateAlgorithm loc_alg, double mindist, double bparam, double tol, int maxiter, 
	            double ftol, double randomiter)
	        {

	            // r is drawn here, which advances the shared generator, but it is not read later.
	            double r = myRandomGenerator.NextDouble();

	            // Unlike the other searches, this one rejects a null start and takes n from
	            // x.Length rather than from the function.
	            if(x == null)
	                throw new ArithmeticException("The initial point can not be null!");

	            int n = x.Length;

	            int j;
	            double fp, t, val;

	            double shft, yt;

	            double extremumTypeSelector = getExtremumTypeSelector(extremumType);

	            double valmax;

	            double[] h = new double[n];
	            double[] g = new double[n]; 

	            double[] hdg = new double[n];
	            double[] xi = new double[n]; 
	            double[] p;

	            double[] pnew = new double[n];

	            double[] pt = new double[n];

	            double[] s = new double[n];

	            double[] shd = new double[n];

	            try
	            {
	                val = extremumTypeSelector * f.GetValueAtVector(x);
	            }
	            catch (Exception )
	            {
	                throw;
	            }

	            valmax = System.Math.Abs(val);

	            // pt keeps the last accepted point, and valmax tracks the largest magnitude among
	            // the value and the coordinates.
	            for (j = 0; j <= n - 1; j++)
	            {
	                pt[j] = x[j];
	                if (valmax < System.Math.Abs(x[j])) valmax = System.Math.Abs(x[j]);
	            }

	            for (int count = 1;; count++)
	            {
	                if (randomiter == 0)
	                {
	                    try
	                    {
	                        val = extremumTypeSelector * f.GetValueAtVector(x);
	                    }
	                    catch (Exception )
	                    {
	                        throw; // rethrown
	                    }
	                    fp = val;
	                    try
	                    {
	                        g = ((Gradient) (object) f).GetGradientAtVector(x);
	                    }
	                    catch (Exception)
	                    {
	                        throw; // rethrown
	                    }
	                    // g, h and xi all become the negative gradient.
	                    for (j = 0; j <= n - 1; j++)
	                        xi[j] = h[j] = g[j] = -g[j];

	                    try
	                    {
	                        // Two-sided search along the negative gradient with a fixed cap of 100
	                        // iterations. Any failure is reported as hitting the iteration limit
	                        // at pt.
	                        p = lineDerivOptimizeBidir(extremumTypeSelector, x, ((Gradient) (object) f), xi, n,
	                                                   br_alg, loc_alg,
	                                                   mindist, bparam, tol, 100);
	                    }
	                    catch (Exception)
	                    {
	                        throw new TooManyMultiDimensionalIterationsException(pt);
	                    }
	                    // Checked before the convergence test, so the iteration that reaches
	                    // maxiter throws.
	                    if (count == maxiter)
	                        throw new TooManyMultiDimensionalIterationsException(x);

	                    try
	                    {
	                        val = extremumTypeSelector * f.GetValueAtVector(p);
	                        // Same relative test as steepest descent; the 1e-25 term lets two zero
	                        // values converge.
	                        if (2.0 * System.Math.Abs(val - fp) <=
	                            ftol * (System.Math.Abs(val) + System.Math.Abs(fp)) + 1e-25)
	                            break;


	                        for (int jj = 0; jj <= n - 1; jj++)
	                            x[jj] = p[jj];
	                        fp = val;
	                    }
	                    catch (Exception)
	                    {
	                        throw;
	                    }
	                    try
	                    {
	                        // Gradient at the accepted point; x has just been set equal to p.
	                        g = ((Gradient) (object) f).GetGradientAtVector(p);
	                    }
	                    catch (Exception)
	                    {
	                        throw; // rethrown
	                    }
	                    // t ends as the squared length of the new gradient.
	                    t = 0.0;
	                    for (j = 0; j <= n - 1; j++)
	                    {
	                        xi[j] = g[j];
	                        hdg[j] = g[j];
	                        t += g[j] * hdg[j];
	                    }

	                    double sumxi = 0.0;
	                    for (j = 0; j <= n - 1; j++) // simple vectorial product
	                        sumxi += xi[j] * xi[j];


	                    // Leaves the loop when t is nonzero, when the squared gradient length is
	                    // below tol, or when the last gradient component, sign-adjusted for the
	                    // extremum type, is negative.
	                    if (t != 0 || sumxi < tol || ((extremumType == ExtremumTypes.MINIMUM) ? 1 : -1)*xi[n-1] < 0)
                            break;
	                    // Ratio of squared lengths used to scale the next direction.
	                    t = sumxi/t;

	                    for (j = 0; j <= n - 1; j++)
	                    {
	                        xi[j] = hdg[j];
	                        g[j] = xi[j];
	                        h[j] = t * g[j];
	                        xi[j] = h[j];
	                    }
	                    
	                    for (j = 0; j <= n - 1; j++)
	                        if (xi[j] == 0F)
	                            xi[j] = 0;

	                    for (j = 0; j <= n - 1; j++) pt[j] = x[j];
	                }
	                else
	                {
	                    // Random path: unlike Fletcher-Reeves, one draw shifts every coordinate by
	                    // the same amount in [-0.5, 0.5).
	                    double uniform1 = myRandomGenerator.NextDouble();

	                    g = new double[n];
	                    double[] temp_g = g;

	                    for (int c = 0; c <= n - 1; c++)
	                    {
	                        temp_g[c] = x[c] + (uniform1 - 0.5);
	                    }

	                    try
	                    {
	                        // yt is assigned but not read later. fp takes the previous val.
	                        yt = extremumTypeSelector * f.GetValueAtVector(temp_g);
	                    }
	                    catch (Exception)
	                    {
	                    }
	                    fp = val;
	                    hdg = g;

	                    // The direction runs from x to the shifted point.
	                    for (j = 0; j <= n - 1; j++) xi[j] = g[j] - x[j];
	                }

	                // Unit direction; a zero xi divides by zero.
	                for (j = 0; j <= n - 1; j++)
	                    s[j] = xi[j] / (0.0F + norm(xi, n));

	                if (randomiter == 0)
	                    p = x;
	                else p = pt;

	                // One-sided search with a fixed cap of 100 iterations. Any failure is reported
	                // as hitting the iteration limit at x.
	                try
	                {
	                    pnew = lineOptimizeUnidir(extremumTypeSelector, p, f, s, n, br_alg, loc_alg, mindist, bparam, tol, 100);
	                }
	                catch (Exception)
	                {
	                    throw new TooManyMultiDimensionalIterationsException(x);
	                }

	                try
	                {
	                    g = ((Gradient) (object) f).GetGradientAtVector(pnew);
	                }
	                catch (Exception)
	                {
	                    throw; // rethrown
	                }
	                double sum = 0.0;

	                // Dot product of the previous direction reference with the new gradient.
	                for (j = 0; j <= n - 1; j++) sum += hdg[j] * g[j];
	                // A nonnegative product ends the search with pnew; a negative one continues
	                // from pnew.
	                if (sum >= 0.0 || sum == 0d)
	                {
	                    return pnew;
	                }

	                for (int jj = 0; jj <= n - 1; jj++)
	                    x[jj] = pnew[jj];
	            }
	            return x;
	        }

	        /// <summary>
	        /// Fletcher Reeves deriv. Search.
	        /// Returns the vector that is the result of the search.
	        /// </summary>
	        /// <param name="extremumType">The type of search to do - minimum, maximum.</param>
            /// <param name="x">The value of x as the search begins.</param>
            /// <param name="bracketingAlgorithm">
            /// The algorithm used for bracketing the locate step
            /// </param>
            /// <param name="locateAlgorithm">The algorithm used for locating the extreme value.</param>
            /// <param name="minDistance">The 'delta x' by which the function is shifted each step</param>
            /// <param name="bracketingParameter">The bracketing parameters.</param>
            /// <param name="tolerance">
            /// How near to the extreme value is considered a good result. 
            /// This is just the maximum possible precision, so 1 for example is not a good idea.
            /// </param>
            /// <param name="maxIterations">The maximum number of iterations</param>
            /// <param name="fractionalTolerance">Convergence criterion. if reached the values are considered optimal.</param>
            /// <returns>
            /// Returns the result. To be considered valid the value must converge to a limit - 
            /// if not a <see cref="TooManyMultiDimensionalIterationsException" /> exception is thrown.
            /// </returns>
            /// <exception cref="TooManyMultiDimensionalIterationsException" /> if the result is not convergent
            /// and <i>maxIterations</i> was reached.
	        public virtual double[] derivFletcherReeves (ExtremumTypes extremumType, double[] x, 
	            BracketingAlgorithm br_alg, LocateAlgorithm loc_alg, 
	            double mindist, double bparam, double tol, int maxiter, double ftol)
	        {
	            // randomiter = 0 selects the plain path.
	            return derivFletcherReeves(extremumType, x, br_alg, loc_alg, mindist, bparam, tol, maxiter, ftol, 0);
	        }

	        private double[] derivFletcherReeves (ExtremumTypes extremumType, double[] x,
	            BracketingAlgorithm br_alg, LocateAlgorithm loc_alg, 
	            double mindist, double bparam, double tol, int maxiter, double ftol, double randomiter)
	        {

	            // A draw is taken and rounded to float precision, but r is not read later. The
	            // draw still advances the shared generator.
	            double r = ((float) (myRandomGenerator.NextDouble()));

	            // Rejects a null start; n comes from x.Length.
	            if (x == null)
	                throw new ArithmeticException("The initial point can not be null!");

	            int n = x.Length;

	            int j;
	            double fp, t, val;

	            double shft, yt;

	            double extremumTypeSelector = getExtremumTypeSelector(extremumType);

	            double valmax;

	            double[] h = new double[n];

	            double[] g = new double[n];

	            double[] hdg = new double[n];

	            double[] xi = new double[n];

	            double[] p;

	            double[] pnew = new double[n];

	            double[] pt = new double[n];

	            double[] s = new double[n];

	            double[] shd = new double[n];

	            try
	            {
	                val = extremumTypeSelector * f.GetValueAtVector(x);
	            }
	            catch (Exception)
	            {
	                throw; // rethrown
	            }

	            valmax = System.Math.Abs(val);

	            // pt keeps the last accepted point for error reporting.
	            for (j = 0; j <= n - 1; j++)
	            {
	                pt[j] = x[j];
	                if (valmax < System.Math.Abs(x[j])) valmax = System.Math.Abs(x[j]);
	            }

	            for (int count = 1;; count++)
	            {
	                if (randomiter == 0)
	                {
	                    try
	                    {
	                        val = extremumTypeSelector * f.GetValueAtVector(x);
	                    }
	                    catch (Exception)
	                    {
	                        throw; // rethrown
	                    }
	                    fp = val;
	                    try
	                    {
	                        g = ((Gradient) (object) f).GetGradientAtVector(x);
	                    }
	                    catch (Exception)
	                    {
	                        throw; // rethrown
	                    }
	                    // g, h and xi all become the negative gradient.
	                    for (j = 0; j <= n - 1; j++)
	                        xi[j] = h[j] = g[j] = -g[j];

	                    try
	                    {
	                        // Two-sided search with a fixed cap of 100 iterations. Any failure is
	                        // reported as hitting the iteration limit at pt.
	                        p = lineDerivOptimizeBidir(extremumTypeSelector, x, ((Gradient) (object) f), xi, n,
	                                                   br_alg, loc_alg,
	                                                   mindist, bparam, tol, 100);
	                    }
	                    catch (Exception)
	                    {
	                        throw new TooManyMultiDimensionalIterationsException(pt);
	                    }

	                    // Checked before the convergence test, so the iteration that reaches
	                    // maxiter throws.
	                    if (count == maxiter)
	                        throw new TooManyMultiDimensionalIterationsException(x);

	                    try
	                    {
	                        val = extremumTypeSelector * f.GetValueAtVector(p);
	                        // Relative change in value with a 1e-25 floor.
	                        if (2.0 * System.Math.Abs(val - fp) <=
	                            ftol * (System.Math.Abs(val) + System.Math.Abs(fp)) + 1e-25)
	                            break;


	                        for (int jj = 0; jj <= n - 1; jj++)
	                            x[jj] = p[jj];
	                        fp = val;
	                    }
	                    catch (Exception )
	                    {
	                        throw;
	                    }
	                    try
	                    {
	                        g = ((Gradient) (object) f).GetGradientAtVector(p);
	                    }
	                    catch (Exception)
	                    {
	                        throw; // rethrown
	                    }
	                    // t ends as the squared length of the new gradient.
	                    t = 0.0;

	                    for (j = 0; j <= n - 1; j++)
	                    {
	                        xi[j] = g[j];
	                        hdg[j] = g[j];
	                        t += g[j] * hdg[j];
	                    }

	                    double sumxi = 0.0;
	                    for (j = 0; j <= n - 1; j++) // simple vectorial product
	                        sumxi += xi[j] * xi[j];


	                    // Same exit conditions as Polak-Riviere: t nonzero, a short gradient, or a
	                    // negative sign-adjusted last component.
	                    if (t != 0 || sumxi < tol || ((extremumType == ExtremumTypes.MINIMUM) ? 1 : -1) * xi[n-1] < 0) {
	                        break;

	                    }
	                    t = sumxi/t;

	                    for (j = 0; j <= n - 1; j++)
	                    {
	                        xi[j] = hdg[j];
	                        g[j] = xi[j];
	                        h[j] = t*g[j];
	                        xi[j] = h[j];
	                    }

	                    for (j = 0; j <= n - 1; j++)
	                        if (xi[j] == 0F)
	                            xi[j] = 0;

	                    for (j = 0; j <= n - 1; j++) pt[j] = x[j];
	                }
	                else
	                {
	                    // Random path: each coordinate gets its own draw in [-0.5, 0.5).
	                    double uniform1 = myRandomGenerator.NextDouble();


	                    g = new double[n];
	                    for (int c = 0; c <= n - 1; c++)
	                    {
	                        uniform1 = myRandomGenerator.NextDouble();
	                        g[c] = x[c] + (uniform1 - 0.5);
	                    }

	                    try
	                    {
	                        yt = extremumTypeSelector * f.GetValueAtVector(g);
	                    }
	                    catch (Exception)
	                    {
	                    }

	                    // fp takes the previous val; the value at the random point stored in yt is
	                    // not read.
	                    fp = val;
	                    hdg = g;

	                    for (j = 0; j <= n - 1; j++) xi[j] = g[j] - x[j];
	                }

	                // Unit direction; a zero xi divides by zero.
	                for (j = 0; j <= n - 1; j++)
	                    s[j] = xi[j] / (0.0F + norm(xi, n));

	                if (randomiter == 0)
	                    p = x;
	                else p = pt;

	                // find new x by moving "mindist" in the direction of the gradient
	                try
	                {
	                    pnew = lineOptimizeUnidir(extremumTypeSelector, p, f, s, n, br_alg, loc_alg, mindist, bparam, tol, 100);
	                }
	                catch (Exception)
	                {
	                    throw new TooManyMultiDimensionalIterationsException(x);
	                }

	                try
	                {
	                    g = ((Gradient)(object)f).GetGradientAtVector(pnew);
	                }
	                catch (Exception)
	                {
	                    throw; // rethrown
	                }
	                // Dot product of the previous direction reference with the new gradient
	                // decides whether to stop.
	                double sum = 0.0;

	                for (j = 0; j <= n - 1; j++) sum += hdg[j] * g[j];
	                if (sum >= 0.0 || sum == 0d)
	                {
	                    return pnew;
	                }

	                for (int jj = 0; jj <= n - 1; jj++)
	                    x[jj] = pnew[jj];
	            }
	            return x;
	        }


	        /// <summary>
	        /// Simulated amoeba-based annealing, using the amebsa method. A lot more favorable
	        /// then plain simulated annealing.
	        /// The function to be optimized is F.
	        /// </summary>
	        private double amotsa(double extremumTypeSelector, double[][] p, double[] y,
			                      double[] psum, int ndim, double[] pb,
			                      MultiDimensionalFunction funk, int ihi, double fac, AmotsaParams par, double tmptr)
	        {
	            int i;

	            double ysave, ytry = 0;
	            // Sized ndim + 1; only the first ndim entries are filled and read.
	            double[] ptry = new double[ndim + 1];

	            int j;
	            double fac1, fac2, yflu, ytmp;


	            // With fac1 = (1 - fac) / ndim and fac2 = fac1 - fac, the trial point is psum *
	            // fac1 - p[ihi] * fac2. Example: fac = -1 and ndim = 2 give fac1 = 1 and fac2 = 2,
	            // so the trial point is (sum of the other vertices) - p[ihi], the reflection
	            // through their centroid.
	            fac1 = (1.0f - fac)/ndim;
	            fac2 = fac1 - fac;

	            for (j = 0; j <= ndim - 1; j++)
	                ptry[j] = psum[j] * fac1 - p[ihi][j] * fac2;

	            try
	            {
	                // If the function throws, ytry stays 0 and is treated as a real value.
	                ytry = extremumTypeSelector * funk.GetValueAtVector(ptry);
	            }
	            catch (Exception)
	            {
	            }
	            // The best raw point ever seen is tracked without the random term; <= lets ties
	            // replace it.
	            if (ytry <= par.yb)
	            {
	                for (j = 0; j <= ndim - 1; j++)
	                {
	                    pb[j] = ptry[j];
	                }
	                par.yb = ytry;
	            }

	            // tmptr is the negative temperature passed from amebsa, so this adds a nonnegative
	            // random amount to the trial value.
	            yflu = ytry + tmptr * System.Math.Log(myRandomGenerator.NextDouble());

	            // The perturbed trial value is compared with the perturbed worst value; only then
	            // does the trial replace the worst vertex.
	            if (yflu < par.yhi)
	            {
	                y[ihi] = ytry;
	                par.yhi = yflu;
	                for (j = 0; j <= ndim - 1; j++)
	                {
	                    // Column sums are updated incrementally: the old vertex is removed and the
	                    // new one added.
	                    psum[j] = psum[j] - p[ihi][j] + ptry[j];
	                    p[ihi][j] = ptry[j];
	                }
	            }
	            // The perturbed value is returned; callers compare it with their perturbed
	            // thresholds.
	            return yflu;
	        }


	        /// <summary>
	        /// <p>
	        /// Global extreme search using simulated annealing. Very inefficient, should be used only
	        /// as a fallback method.
	        /// </p>
	        /// <p>
	        /// <b>NOTE : This method will likely be changed in the future.</b>
	        /// </p>
	        /// </summary>
	        ///<param name= "extremumType">The type of search to do - minimum, maximum.</param>
	        ///<param name= "x">The initial value of X to begin the search from.</param>
	        ///<param name= "annealingSteps">The number of annealing steps to reach the desired
	        /// accuracy. Larger values ensure more accuracy, but increase the run time.</param>
	        ///<param name= "initialTemperature">The initial temperature. Not very important.</param>
	        ///<param name= "alpha">The annealing factor. Not very important.</param>
	        ///<param name= "radius">The search radius for random values.
	        /// The larger the radius, the more unstable the search.
	        /// Low values can gett stuck in a local extreme.
	        /// </param>
            /// <param name="fractionalTolerance">Convergence criterion. if reached the values are considered optimal.</param>
            /// <param name="stepIterations">The number of iterations for each step</param>
            /// <returns>
            /// Returns the result. To be considered valid the value must converge to a limit - 
            /// if not a <see cref="TooManyMultiDimensionalIterationsException" /> exception is thrown.
            /// </returns>
	        public virtual double[] globalAnnealing(ExtremumTypes extremumType, double[] x, int K, 
	            double T0, double alpha, double radius, double ftol, int step_iter)
	        {

	            // n comes from the function. A null x gives n = 0, and an empty pb is returned.
	            int n = 0;
	            if (x != null)
	                n = f.GetNoDimensions();

	            double extremumTypeSelector = getExtremumTypeSelector(extremumType); 
	            // to find the maximum just use the simmetrical to the minimum search

	            double[][] p = new double[n + 1][];   // explore n+1 dimensions vertices
	            // A simplex of n + 1 vertices, each with n coordinates.
	            for (int i = 0; i < n + 1; ++i)
	                p[i] = new double[n];

	            double[] y = new double[n + 1];
	            double[] pb = new double[n];
	            // A large starting value that the first evaluated trial is expected to beat.
	            double yb = 1e300;

	            // Each vertex lies within ±radius / 2 of x in every coordinate. Example: radius 2
	            // allows offsets in [-1, 1).
	            for (int i = 0; i <= n; ++i)
	            {
	                for (int j = 0; j <= n - 1; ++j)
	                    p[i][j] = x[j] + radius * (myRandomGenerator.NextDouble() - 0.5);
	                // random search radius from initial value
	            }

	            for (int i = 0; i <= n; ++i)
	            {
	                try
	                {
	                    // If the function throws, y[i] stays 0.
	                    y[i] = extremumTypeSelector * f.GetValueAtVector(p[i]);
	                }
	                catch (Exception )
	                {
	                }
	            }

	            for (int i = 1; i <= K; ++i)
	            { // K annealing steps
	                // Cooling schedule T = (1 - i / K)^alpha * T0. Example: K = 4, alpha = 2 and
	                // T0 = 10 give 5.625, 2.5, 0.625 and 0. The last step always runs at T = 0,
	                // with no thermal noise.
	                double T = System.Math.Pow((1.0 - ((double) i / K)), alpha) * T0;
	                // alpha describes the rythm of temperature variation
	                yb = amebsa(extremumTypeSelector, f, p, y, n, pb, yb, ftol, step_iter, T);
	            }

	            // pb keeps the best point that amotsa recorded; if no trial ever reached yb, it
	            // stays all zeros.
	            return pb;
	        }


	        /// <summary>
	        /// Global extreme search using simulated annealing multiple times. Not very efficient,
	        /// but a lot better than plain simulated annealing (see {@link #globalAnnealing(int,double[],int,double,double,double)}.)
	        /// </summary>
	        /// <param name= "extremumType">The type of search to do - minimum, maximum.</param>
	        /// <param name="x">The initial value of X to begin the search from.</param>
	        /// <param name="annealingSteps">The number of annealing steps to reach the desired
	        /// accuracy. Larger values ensure more accuracy, but increase the run time.
	        /// </param>
	        /// <param name="initialTemperature">The initial temperature. Not very important.</param>
	        /// <param name="alpha">The annealing factor. Not very important.</param>
	        /// <param name="bracketingAlgorithm">
	        /// The algorithm used for bracketing the locate step
	        /// </param>
	        /// <param name="locateAlgorithm">The algorithm used for locating the extreme value.</param>
	        /// <param name="minDistance">The 'delta x' by which the function is shifted each step</param>
	        /// <param name="bracketingParameter">The bracketing parameters.</param>
	        /// <param name="tolerance">
	        /// How near to the extreme value is considered a good result. 
	        /// This is just the maximum possible precision, so 1 for example is not a good idea.
	        /// </param>
	        /// <param name="maxIterations">The maximum number of iterations</param>
            /// <param name="fractionalTolerance">Convergence criterion. if reached the values are considered optimal.</param>
            /// <param name="algorithm">The local algorithm to use.</param>
            /// <returns>
            /// To be considered valid the value must converge to a limit - 
            /// if not a <see cref="TooManyMultiDimensionalIterationsException" /> exception is thrown.
            /// </returns>
            /// 
	        public virtual double[] globalAnnealing (ExtremumTypes extremumType, double[] x, int K, double T0, 
	            double alpha, BracketingAlgorithm br_alg, LocateAlgorithm loc_alg, double mindist, 
	            double bparam, double tol, int maxiter, double ftol, AnnealingAlgorithmTypes algorithm)
	        {

	            // n comes from the function. A null x gives n = 0.
	            int n = 0;
	            if (x != null)
	                n = f.GetNoDimensions();

	            double yb = 1e300;
	            double[] km = new double[n];
	            double[] lx = new double[n];

	            // The caller's x is copied, so this method does not modify it; the inner searches
	            // do modify lx.
	            for (int count = 0; count <= n - 1; count++) lx[count] = x[count];

	            for (int count = 1; count <= K; count++)
	            {
	                // Same cooling schedule as the simplex annealing. A nonzero T selects the
	                // random-perturbation path of the inner search, and the final step has T = 0,
	                // so it runs the plain gradient path.
	                double T = System.Math.Pow((1.0 - ((double) (count) / K)), alpha) * T0;


	                try
	                {
	                    // An algorithm value that matches none of these branches leaves km
	                    // unchanged, so lx is reset to km each step.
	                    if (algorithm == AnnealingAlgorithmTypes.STEEPEST_DESCENT)
	                        km = derivSteepestDescent(extremumType, lx, br_alg, loc_alg, mindist, bparam, tol, maxiter, ftol, T);
	                    else if (algorithm == AnnealingAlgorithmTypes.FLETCHER_POWELL)
	                        km = derivFletcherPowell(extremumType, lx, br_alg, loc_alg, mindist, bparam, tol, maxiter, ftol, T);
	                    else if (algorithm == AnnealingAlgorithmTypes.BFGS)
	                        km = derivBFGS(extremumType, lx, br_alg, loc_alg, mindist, bparam, tol, maxiter, ftol, T);
	                    else if (algorithm == AnnealingAlgorithmTypes.POLAK_RIVIERE)
	                        km = derivPolakRiviere(extremumType, lx, br_alg, loc_alg, mindist, bparam, tol, maxiter, ftol, T);
	                    else if (algorithm == AnnealingAlgorithmTypes.FLETCHER_REEVES)
	                        km = derivFletcherReeves(extremumType, lx, br_alg, loc_alg, mindist, bparam, tol, maxiter, ftol, T);
	                }
	                catch (TooManyMultiDimensionalIterationsException )
	                {
	                }
	                // The result of each step seeds the next one.
	                for (int count2 = 0; count2 <= n - 1; count2++) lx[count2] = km[count2];
	            }

	            return km;
	        }


	        /// <summary>
	        /// Linear constraint extreme search. Subject to: F(Xi) relOp Ci, relOp one of [&lt;,&lt;=,=&gt;,&gt;]
	        /// The algorithm depends on the suported interface of the function implementation.
	        /// The function has to implement at least the Function interface.
	        /// If it implements the Gradient interface, faster searches are available.
	        /// Returns the vector that is the result of the search.
	        /// </summary>
	        /// <param name="extremumType">The type of search to do - minimum, maximum.</param>
            /// <param name="x">The value of x as the search begins.</param>
            /// <param name="a">
            /// The general constraint matrix; The coeficients of the X's.
            /// </param>
            /// <param name="b">The RHS of the general constraints.</param>
            /// <param name="bounds">The type of the bounds; simple inequalities are in the form
            /// X> s[i]<sub>lower</sub> or X>s[i]<sub>upper</sub>. This parameter determines from which group is the s[i] constant
            /// RelOp displacement | Usage  
            /// NONE 0 | u<sub>i</sub>&lt;  d<sub>i</sub><br />
            ///  LOWER 1 | l<sub>i</sub> &lt; u<sub>i</sub> &lt; d<sub>i</sub><br />
            ///  ar.i;LTE 2 | l<sub>i</sub> &lt; u<sub>i</sub><br />
            ///  upper 3 | l<sub>i</sub> &lt; d<sub>i</sub><br />
            ///
            /// </param>
            /// <param name="bvalues">
            /// The values of the bounds. See bounds for usage.
            /// </param>
            /// <param name="projtol">
            /// Projection tolerance.
            /// </param>
            /// <returns>
            /// Returns the result if one exists. Otherwise throws an exception. 
            /// </returns>
            /// <exception cref="MultiDimensionalException" />
	        public virtual double[] linearConstraintRosen(ExtremumTypes extremumType, double[] x, double[][] a, 
	            double[] b, int[] bounds, double[] bvalues, double projtol)
	        {
               
	            // A factor of 1 or -1 that turns a maximum search into a minimum search.
	            double extremumTypeSelector = getExtremumTypeSelector(extremumType);
	            int N = 0, m = 0, s = 0;

	            // N comes from the function, m from the number of constraint rows, and s from the
	            // shorter of bounds and bvalues.
	            if (x != null) N = f.GetNoDimensions();
	            if (a != null) m = a.Length;
	            if (bounds != null && bvalues != null)
	                s = System.Math.Min(bounds.Length, bvalues.Length);

	            try
	            {
	                // rosen_linear writes its answer into result.
	                double[] result = new double[N];
	                // The cast requires f to implement Gradient.
	                rosen_linear(extremumTypeSelector, result, x, (Gradient) (object) f, a, b, N, m,
	                             bounds, bvalues, s, projtol);
	                return result;
	            }
	            catch (InvalidCastException)
	            {
	                throw new MultiDimensionalException("The algorithm is incompatible with the supplied function type.");
	            }
	        }

	        /// <summary>
	        /// Three-way comparison with a relative tolerance of 1e-14 of the smaller magnitude.
	        /// Example: 1 and 1 + 1e-15 compare equal. When either value is zero, only differences
	        /// up to double.Epsilon count as equal.
	        /// </summary>
	        private int doubleCmp(double x, double y)
	        {
	            const double eps = 1e-14;
	            double absdif = System.Math.Abs(x - y);
	            double min = System.Math.Min(System.Math.Abs(x), System.Math.Abs(y));
	            double epsMin;
	            if (min == 0)
	                epsMin = double.Epsilon;
	            else epsMin = min*eps;

	            if (absdif <= epsMin)
	                return 0;
	            if (x < y)
	                return -1;
	            return 1;
	        }

	        /// <summary>
	        /// Dot product over the first n entries.
	        /// </summary>
	        private double scalarProduct(double[] a, double[] b, int n)
	        {
	            double result = 0;
	            for (int count = 0; count <= n - 1; count++)
	                result += a[count] * b[count];
	            return result;
	        }

	        /// <summary>
	        /// A point counts as on the plane only when the residual a·x - b is exactly zero.
	        /// </summary>
	        private bool isInHiperplane(double[] x, double[] a, double b, int n, double xtol)
	        {
	            double result = 0;
	            for (int i = 0; i <= n - 1; i++)
	                result += x[i] * a[i];

	            result -= b;

	            if (System.Math.Abs(result) == 0) return true;

	            return false;
	        }

	        /// <summary>
	        /// All m rows must satisfy a·x &gt;= b. With m = 0 the result is true.
	        /// </summary>
	        private bool isInsideConstraints(double[] x, double[][] a, double[] b, int n, int m)
	        {
	            for (int count = 0; count <= m - 1; count++)
	            {
	                double sum = 0;
	                for (int j = 0; j <= n - 1; j++)
	                    sum += a[count][j] * x[j];
	                if (sum < b[count])
	                    return false;
	            }

	            return true;
	        }

	        /// <summary>
	        /// Any value other than MINIMUM gives -1, which means maximize.
	        /// </summary>
	        private double getExtremumTypeSelector(ExtremumTypes extremumType)
	        {
	            // Searches work on selector * f, so a maximum of f is found as the minimum of -f.
	            return (extremumType == ExtremumTypes.MINIMUM) ? 1 : -1;
	        }



	        /// <summary>
	        /// <p>
	        /// Concrete implementation of UniDimensionalFunction.
	        /// </p>
	        /// 
	        /// <p>
	        /// Does the unidirectional line search, on all kinds of conditions specified in th constructor.
	        /// </p>
	        /// 
	        /// <p>
	        /// Should not be used expicitly or directly. It is used by the MultiDimensionalSolver class.
	        /// </p>
	        /// </summary>
	        public class LineOptimizeUnidir_Implementor : PrireTec.Libraries.Math.Optimization.UniDimensional.UniDimensionalFunction
			{
			    private int N;
			    private double[] x;
			    private double extremumTypeSelector;

				/// <summary> the direction in which we are going</summary>

				internal double[] s;

	            private MultiDimensionalFunction f;

			    private void  InitBlock(int N, double[] x, double extremumTypeSelector)
			    {
			        this.N = N;
			        // x is kept by reference, so the base point must stay fixed while this object
			        // is in use.
			        this.x = x;
			        this.extremumTypeSelector = extremumTypeSelector;
			    }

				/// <summary>
				/// Constructor for class.
				/// </summary>
				/// <param name="N">The dimensionality of the problem.</param>
				/// <param name="x">The vector X.</param>
				/// <param name="extremumTypeSelector">Minimum or maximum.</param>
				/// <param name="s">Direction in which the search occurs..</param>
				/// <param name="f">The MultiDimensionalFunction.</param>
				public LineOptimizeUnidir_Implementor(int N, double[] x, 
	                                         double extremumTypeSelector, double[] s, MultiDimensionalFunction f) 
				{
				    InitBlock(N, x, extremumTypeSelector);
				    this.f = f;
					this.s = new double[N];

					// The direction is copied, so later changes to the caller's array do not move
					// the line.
					Array.Copy(s, 0, this.s, 0, N);
				}

				/// <summary>
				/// Returns the value of the function on the supplied point.
				/// </summary>
				/// <param name="alpha">normally is 0.</param>
				/// <returns>value of the function.</returns>
				public virtual double GetValueAt(double alpha)
				{
					double[] newx = new double[N];
					int count;

					for (count = 0; count <= N - 1; count++)
					{
						// The point is rebuilt on every call; x itself is never written.
						newx[count] = x[count] + alpha*s[count];
						newx[count] = PrireTec.Libraries.Math.Optimization.UniDimensional.SafeFunction.safeConvert(newx[count]);
					}

					double retval = double.NaN;

					retval = f.GetValueAtVector(newx);
	                // NaN is turned into an exception so that the bracketing and locate algorithms
	                // never compare against NaN.
	                if (double.IsNaN(retval))
	                    throw new InvalidMultiDimensionalFunctionException(retval, newx);


					return extremumTypeSelector * retval;
				}
			}


			/// <summary>
			/// Same as the class <code>LineOptimizeUnidir_Implementor</code>, but also implements the
			/// PrireTec.Libraries.Math.Optimization.UniDimensional.Derivative interface, which allows derivative-based
			/// line searches. See also LineOptimizeUnidir_Implementor.
			/// </summary>
	        public class LineDerivOptimizeUnidir_DerivImplementor : PrireTec.Libraries.Math.Optimization.UniDimensional.Derivative
			{
			    private int N;
			    private double[] x;
			    private double extremumTypeSelector;
			    private Gradient f;

				internal double[] s;

				/// <summary>
				/// Constructor for class.
				/// </summary>
				/// <param name="N">The dimensionality of the problem.</param>
				/// <param name="x">The vector X.</param>
				/// <param name="extremumTypeSelector">Minimum or maximum.</param>
				/// <param name="f">The function, with its gradient.</param>
				/// <param name="s">Direction in which the search occurs.</param>
				public LineDerivOptimizeUnidir_DerivImplementor(int N, double[] x, double extremumTypeSelector, Gradient f,
		                                         double[] s)
			    {
			        this.N = N;
			        // x is kept by reference and s is copied, as in the value-only wrapper.
			        this.x = x;
			        this.extremumTypeSelector = extremumTypeSelector;
			        this.f = f;

					this.s = new double[N];
					Array.Copy(s, 0, this.s, 0, N);
				}

				/// <summary>
				/// Returns the value of the function on the supplied point.
				/// </summary>
				/// <param name="alpha">normally is 0.</param>
				/// <returns>value of the function.</returns>
				public virtual double GetValueAt(double alpha)
				{
					double[] newx = new double[N];
					int count;

					for (count = 0; count <= N - 1; count++)
					{
						newx[count] = x[count] + alpha*s[count];
						newx[count] = PrireTec.Libraries.Math.Optimization.UniDimensional.SafeFunction.safeConvert(newx[count]);
					}

					double retval = f.GetValueAtVector(newx);
	                if (double.IsNaN(retval))
	                    throw new InvalidMultiDimensionalFunctionException(retval, newx);

					return extremumTypeSelector * retval;
				}

				/// <summary>
				/// Returns the gradient in the direction specified.
				/// </summary>
				/// <param name="alpha">The position along the search direction.</param>
				/// <returns>The directional derivative.</returns>
				public virtual double GetDerivativeAt(double alpha)
				{
			        double[] newx = new double[N];
					int count;

					for (count = 0; count <= N - 1; count++)
					{   
						newx[count] = x[count] + alpha*s[count];
						newx[count] = PrireTec.Libraries.Math.Optimization.UniDimensional.SafeFunction.safeConvert(newx[count]);
					}

			        double[] retvalv = null;

			        try
					{
						// A gradient call that throws leaves retvalv null.
						retvalv = f.GetGradientAtVector(newx);
					}
					catch (Exception )
					{
					}

			        double retval = 0;

			        // Directional derivative as the dot product of the gradient with s. A NaN
			        // component is reported together with the whole gradient.
			        for (int count2 = 0; count2 <= N - 1; count2++)
					{
	                    if (double.IsNaN(retvalv[count2])) 
	                        throw new InvalidMultiDimensionalFunctionException(retvalv, newx);

						retval += retvalv[count2] * s[count2];
					}


			        // A NaN sum returns double.MaxValue without the selector factor.
			        if (double.IsNaN(retval))
	                    return double.MaxValue;

			        return extremumTypeSelector * retval;
				}
			}


			/// <summary>
			/// <p>
			/// Concrete implementation of UniDimensionalFunction.
			/// </p>
			/// <p>
			/// Does the linear search for a root, on all kinds of conditions specified in th constructor.
			/// </p>
			/// <p>
			/// Should not be used expicitly or directly. It is used by the MultiDimensionalSolver class.
			/// </p>
			/// </summary>

	        public class LineOptimizeBidir_Implementor : PrireTec.Libraries.Math.Optimization.UniDimensional.UniDimensionalFunction
			{
				private int N;
				private double[] x;
	            private double extremumTypeSelector;
				/// <summary>
				/// The direction in which we are searching.
				/// </summary>

				internal double[] s;

	            MultiDimensionalFunction f;

	            private void InitBlock(int N, double[] x, double extremumTypeSelector)
	            {
	                this.N = N;
	                this.x = x;
	                this.extremumTypeSelector = extremumTypeSelector;
	            }

				/// <summary>
				/// Constructor for class.
				/// </summary>
				/// <param name="N">the size of the problem; the number of X dimensions.</param>
				/// <param name="x">the X coeficients matrix</param>
				/// <param name="extremumTypeSelector">The 1/-1</param>
				/// <param name="s">direction of search.</param><param name="f">The MultiDimensionalFunction.</param>
	            public LineOptimizeBidir_Implementor(int N, double[] x, 
	                                         double extremumTypeSelector, double[] s, MultiDimensionalFunction f) 
				{
					InitBlock(N, x, extremumTypeSelector);
	                this.f = f;

					this.s = new double[N];

					// The direction is copied; x is kept by reference.
					Array.Copy(s, 0, this.s, 0, N);
				}

				/// <summary>
				/// Returns the value of the function on the supplied point.
				/// </summary>
				/// <param name="alpha">normally is 0.</param>
				/// <returns>value of the function.</returns>
				public virtual double GetValueAt(double alpha)
				{
					double[] newx = new double[N];
					int count;

					for (count = 0; count <= N - 1; count++)
					{
						newx[count] = x[count] + alpha * s[count];
						newx[count] = PrireTec.Libraries.Math.Optimization.UniDimensional.SafeFunction.safeConvert(newx[count]);
					}

					double retval = double.NaN;

					retval = f.GetValueAtVector(newx);
	                // A NaN value becomes an exception so that bracketing never compares against
	                // NaN.
	                if (double.IsNaN(retval))
	                    throw new InvalidMultiDimensionalFunctionException(retval, newx);


					return extremumTypeSelector * retval;
				}

			}


			/// <summary>
			/// Same as the class <code>LineOptimizeBidir_Implementor</code>, but also implements the
			/// PrireTec.Libraries.Math.Optimization.UniDimensional.Derivative interface, which allows certain executions of the
			/// Steepest descent, Fletcher-Powell and BFGS algorithms.
			/// </summary>

	        public class LineDerivOptimizeBidir_DerivImplementor : PrireTec.Libraries.Math.Optimization.UniDimensional.Derivative
			{
				private int N;
				private double[] x;
	            private double extremumTypeSelector;
	            private Gradient f;

				internal double[] s;

	            private void InitBlock(int N, double[] x, double extremumTypeSelector, Gradient f)
	            {
	                this.N = N;
	                this.x = x;
	                this.extremumTypeSelector = extremumTypeSelector;
	                this.f = f;
	            }

				public LineDerivOptimizeBidir_DerivImplementor(int N, double[] x, double extremumTypeSelector, Gradient f,
		                                         double[] s)
			    {
			        InitBlock(N, x, extremumTypeSelector, f);

					this.s = new double[N];

					// The direction is copied; x is kept by reference.
					Array.Copy(s, 0, this.s, 0, N);
				}

				/// <summary>
				/// Returns the value of the function on the supplied point.
				/// </summary>
				/// <param name="alpha">normally is 0.</param>
				/// <returns>value of the function.</returns>
				public virtual double GetValueAt(double alpha)
				{
					double[] newx = new double[N];
					int count;

					for (count = 0; count <= N - 1; count++)
					{
						newx[count] = x[count] + alpha*s[count];
						newx[count] = PrireTec.Libraries.Math.Optimization.UniDimensional.SafeFunction.safeConvert(newx[count]);
					}

					double retval = double.NaN;

					retval = f.GetValueAtVector(newx);
	                if (double.IsNaN(retval))
	                    throw new InvalidMultiDimensionalFunctionException(retval, newx);


					return extremumTypeSelector * retval;
				}

				/// <summary>
				/// Returns the gradient in the direction specified.
				/// </summary>
				/// <param name="alpha">The position along the search direction.</param>
				/// <returns>The directional derivative.</returns>
				public virtual double GetDerivativeAt(double alpha)
				{
	                double[] newx = new double[N];
					int count;

					// Unlike the other wrappers, these points are not passed through safeConvert.
					for (count = 0; count <= N - 1; count++)
						newx[count] = x[count] + alpha*s[count];

	                double[] gradient = null;

					try
					{
						gradient = f.GetGradientAtVector(newx);
					}  
					catch (Exception )
					{
					}

					double retval = 0;

					for (int count2 = 0; count2 <= N - 1; count2++)
					{
						// The product is added before the NaN check, so the exception carries the
						// whole gradient.
						retval += gradient[count2] * s[count2];
						if (double.IsNaN(gradient[count2]))
						{
							throw new InvalidMultiDimensionalFunctionException(gradient, newx);
						}
					}

					// A NaN sum returns double.MaxValue multiplied by the selector, unlike the
					// one-directional wrapper.
					if (double.IsNaN(retval))
	                    return extremumTypeSelector * double.MaxValue;

					return extremumTypeSelector * retval;
				}
			}


			/// <summary>
			/// A function whose arguments are shifted by one position and whose value is
			/// multiplied by the extremum type selector.
			/// </summary>
	        public class ShiftedFunction : MultiDimensionalFunction

			{
				private int N;
				private double[] x;
	            private double extremumTypeSelector;
	            internal MultiDimensionalFunction the_function;

	            private void InitBlock(int N, double[] x, double extremumTypeSelector)
	            {
	                this.N = N;
	                this.x = x;
	                this.extremumTypeSelector = extremumTypeSelector;
	            }

				/// <summary>
				/// Constructor for class.
				/// </summary>
				/// <param name="N">The dimensionality of the problem.</param>
				/// <param name="x">The vector X.</param>
				/// <param name="extremumTypeSelector">Minimum or maximum.</param>
				/// <param name="f">The wrapped function.</param>
	            internal ShiftedFunction(int N, double[] x, double extremumTypeSelector, MultiDimensionalFunction f)
				{
					InitBlock(N, x, extremumTypeSelector);
					the_function = f;
				}

				/// <summary>
				/// Returns the number of dimensions of the function (i.e the size of x).
				/// </summary>
				/// <returns>The number of dimensions of the wrapped function.</returns>
				public int GetNoDimensions()
				{
					// Reports the dimension of the wrapped function, although GetValueAtVector
					// expects one more element than that.
					return the_function.GetNoDimensions();
				}

				/// <summary>
				/// Returns the value of the function at the specified point.
				/// </summary>
				/// <param name="x">The array X from F(X)</param>
				/// <returns>The value of the wrapped function, multiplied by the extremum type selector.</returns>
				public virtual double GetValueAtVector(double[] x)
				{
					double[] newx = new double[N];

					// The argument needs at least N + 1 elements; element 0 is skipped. Example: N
					// = 2 and argument (9, 1, 2) evaluate f at (1, 2).
					Array.Copy(x, 1, newx, 0, N);
					double retval = extremumTypeSelector * the_function.GetValueAtVector(newx);
	                
					return retval;
				}
			}


			
			/// <summary>
			/// Used in <see cref="amebsa" /> only for simple return value purposes.
			/// Simple container.
			/// </summary>
			private class AmotsaParams
			{
				internal double yb;
				internal double yhi;
			}

	    } // end of implementation class
	}
}
