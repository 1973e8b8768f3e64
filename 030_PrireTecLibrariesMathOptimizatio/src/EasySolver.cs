/*
 * Gives one object through which a caller sets an objective function, an extremum type, limits and
 * linear constraints, runs a numerical optimization and reads back the result. Each public method
 * of EasySolver forwards to a private EasySolverImplementation, which holds all state. At solve
 * time that implementation chooses between the uni-dimensional and multi-dimensional library
 * solvers, which it reaches through two thin, lazily created proxy classes. A function must be set
 * first, because setting it records whether the function is multi-dimensional and differentiable,
 * and solve and several getters throw until then. Constraints accumulate in lists and are folded
 * into a cached LinearConstraints object that supplies the arrays for the constrained
 * multi-dimensional method. After solve, the solution, the value at it and the name of the method
 * used can be read until another function is set.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using PrireTec.Libraries.Math.Optimization.UniDimensional;
using PrireTec.Libraries.Math.Optimization.MultiDimensional;

namespace PrireTec.Libraries.Math.Optimization
{
	// COM callable instance methods only support up to 16 parameters. Due to this limitation the "EasySolver" object has to be separated into two parts. The proxy containing the methods that are
	// callable via COM, and a core part ("EasySolverImplementation") containing the actual implementation, which is used by the proxy class and the C# library. The problem with this approach is that COM
	// exported methods cannot be defined as overloaded methods. Thus keep overloading only for C# / Java / VB .NET code and not for exported methods within a COM callable class.
	
	[ClassInterface(ClassInterfaceType.None)]
	public class EasySolver
	{
		/// <summary>
		/// The one implementation object this wrapper owns. It is created in the constructor and
		/// every public method forwards to it, so EasySolver holds no other state.
		/// </summary>
		private EasySolverImplementation reference = null;
	
		public EasySolver()
		{
			reference = new EasySolverImplementation();
		}

		// Miscellaneous methods

		public bool IsMultiDimensional()
		{
			// Throws an EasySolverException until SetFunction has been called, because the
			// dimensionality is only known from the interfaces the function implements.
			return reference.isMultiDimensional();
		}
	
		public bool IsUniDimensional()
		{
			return reference.isUniDimensional();
		}
	
		public bool IsDifferentiable()
		{
			// True when a one-dimensional function also implements Derivative, or a
			// multi-dimensional one also implements Gradient. Solve uses this to choose a
			// derivative-based method.
			return reference.isDifferentiable();
		}

		public bool IsFunctionSet()
		{
			// Unlike the other Is methods above, this never throws, so it can be used to check
			// readiness before calling them.
			return reference.isFunctionSet();
		}

		public void SetLocal(bool local)
		{
			// Local and global share one flag: SetLocal(true) has the same effect as
			// SetGlobal(false), and the last call of either wins.
			reference.setLocal(local);
		}

		public bool IsLocal()
		{
			return reference.isLocal();
		}

		public void SetGlobal(bool global)
		{
			// The global flag selects the interval-scanning uni-dimensional methods or the
			// annealing multi-dimensional methods in Solve. A constrained multi-dimensional
			// problem ignores it and always uses the Rosen method.
			reference.setGlobal(global);
		}
	
		public bool IsGlobal()
		{
			return reference.isGlobal();
		}

		// Setting and retrieving properties

		public void SetFunction(Function instanceOfFunction)
		{
			// Throws for null or for a function that implements neither function interface. On
			// success it clears any earlier solution.
			reference.setFunction(instanceOfFunction);
		}
	
		public Function GetFunction()
		{
			return reference.getFunction();
		}
		
		public void SetExtremumType(ExtremumTypes extremumType)
		{
			// Changing the extremum type, like the tolerance, bounds and iteration settings, does
			// not clear an earlier result; the change takes effect at the next Solve.
			reference.setExtremumType(extremumType);
		}
	
		public ExtremumTypes GetExtremumType()
		{
			return reference.getExtremumType();
		}


		// Constraint Functions

		public void SetConstraints(double lowerBound, double upperBound)
		{
			// These two bounds are read only by the global uni-dimensional methods. The
			// multi-dimensional path ignores them and uses the Add...Constraint methods instead.
			reference.setConstraints(lowerBound, upperBound);
		}
	
		public double GetLowerBound()
		{
			return reference.getLowerBound();
		}
		
		public double GetUpperBound()
		{
			return reference.getUpperBound();
		}
		
		public void AddGreaterThanInequality(double[] coefficients, double greaterThanValue)
		{
			// Coefficients multiply the function's variables in index order. A row with exactly
			// one positive coefficient is stored as a simple lower bound rather than as a general
			// row.
			reference.addGreaterThanInequality(coefficients, greaterThanValue);
		}
		
		public void AddLessThanInequality(double[] coefficients, double lessThanValue)
		{
			reference.addLessThanInequality(coefficients, lessThanValue);
		}
		
		public void AddEqualityConstraint(double[] coefficients, double equalToValue)
		{
			reference.addEqualityConstraint(coefficients, equalToValue);
		}
		
		public void AddLowerBoundConstraint(int variableIndex, double greaterThanValue)
		{
			// A second lower bound for the same variable index throws, since lower bounds are kept
			// in a sorted list keyed by index.
			reference.addLowerBoundConstraint(variableIndex, greaterThanValue);
		}
	
		public void AddUpperBoundConstraint(int variableIndex, double lessThanValue)
		{
			reference.addUpperBoundConstraint(variableIndex, lessThanValue);
		}

		public void RemoveAllConstraints()
		{
			// Clears general rows, lower bounds and upper bounds alike. The interval set by
			// SetConstraints is kept.
			reference.removeAllConstraints();
		}

		// Numerical Optimization Method specific Properties
	
		public void SetTolerance(double tolerance)
		{
			reference.setTolerance(tolerance);
		}
	
		public double GetTolerance()
		{
			return reference.getTolerance();
		}
	
		public void SetMaxIterations(int maxIterations)
		{
			// Passed to the uni-dimensional methods, to Fletcher-Reeves and to gradient annealing.
			// Nelder-Mead, Rosen and non-gradient annealing do not receive it.
			reference.setMaxIterations(maxIterations);
		}
	
		public int GetMaxIterations()
		{
			return reference.getMaxIterations();
		}
	
		public void SetNoSubIntervals(int noSubIntervals)
		{
			// Solve passes one less than this count to the global uni-dimensional methods, so the
			// default of 100 arrives there as 99.
			reference.setNoSubIntervals(noSubIntervals);
		}
	
		public int GetNoSubIntervals()
		{
			return reference.getNoSubIntervals();
		}
		
		// Initial Point for uni / multi dimensional functions

		public void SetInitialPoint(double initialPoint)
		{
			// Only finite values are accepted. This point is used only by the local
			// uni-dimensional methods; the global ones search the SetConstraints interval instead.
			reference.setInitialPoint(initialPoint);
		}
	
		public double GetUniDimensionalInitialPoint()
		{
			return reference.getUniDimensionalInitialPoint();
		}
	
		public void SetInitialPoint(double[] initialPoint)
		{
			// Rejects null or empty arrays. The length is not compared with the function's
			// dimension count here.
			reference.setInitialPoint(initialPoint);
		}
	
		public double[] GetMultiDimensionalInitialPoint()
		{
			return reference.getMultiDimensionalInitialPoint();
		}

		// Solve and get Methods
	
		public void Solve()
		{
			// Picks one library method from the function kind, the local/global flag and
			// differentiability. For multi-dimensional functions it also checks whether any
			// constraints exist, and then runs the method and stores its result.
			reference.solve();
		}
	
		public string GetMethodUsed()
		{
			// Returns a name such as "MultiDimensional.NelderMead" for the branch the last
			// successful solve took, and throws before any solve.
			return reference.getMethodUsed();
		}
		
		public bool IsSolutionCalculated()
		{
			return reference.isSolutionCalculated();
		}
		
		public double GetUniDimensionalSolution()
		{
			return reference.getUniDimensionalSolution();
		}
	
		public double[] GetMultiDimensionalSolution()
		{
			return reference.getMultiDimensionalSolution();
		}
		
		public double GetValueAtExtremum()
		{
			// Holds the function evaluated at the solution. If that evaluation threw, the value
			// from before stays, which is NaN when there was none.
			return reference.getValueAtExtremum();
		}

		// The implementation which is called by all public methods

		private class EasySolverImplementation
		{
			// Cached constraints to avoid unnecessary recalculation

			private LinearConstraints cachedLinearConstraints;

			/// <summary>
			/// One flag stands for both local and global mode. False, the default, means local.
			/// </summary>
			private bool global = false;
	
			// Fields and init values that can be set or retrieved

			private Function function = null;
			/// <summary>
			/// The default searches for a maximum until setExtremumType changes it.
			/// </summary>
			private ExtremumTypes extremumType = ExtremumTypes.MAXIMUM;
			/// <summary>
			/// A single tolerance is shared by every method. For Fletcher-Reeves and gradient
			/// annealing, solve uses it for the minimum-distance, tolerance and
			/// fractional-tolerance arguments alike.
			/// </summary>
			private double tolerance = 0.00001;
			private int maxIterations = 300;
			/// <summary>
			/// Double.MinValue is the most negative finite double, so the default interval spans
			/// the whole finite range.
			/// </summary>
			private double lowerBound = Double.MinValue;
			private double upperBound = Double.MaxValue;
			private int noSubIntervals = 100;
			/// <summary>
			/// Starting point for local uni-dimensional searches; 0.0 unless
			/// setInitialPoint(double) was called.
			/// </summary>
			private double uniDimensionalInitialPoint = 0.0;
			/// <summary>
			/// Null means no point has been set. getMultiDimensionalInitialPoint then returns a
			/// zero vector sized from the function.
			/// </summary>
			private double[] multiDimensionalInitialPoint = null;
	
			/// <summary>
			/// False when a constraint changed after cachedLinearConstraints was built. It starts
			/// false, so the first lookup always builds the cache. Only the constraint methods
			/// clear it.
			/// </summary>
			private bool linearConstraintCacheUpToDate = false;
	
			// Fields to specify constraints
			
			// Each pair describes a GreaterThan constraint.
			// i-th second dim. array specifies coefficients of i-th constraint, i-th generalConstraintConstants entry specifies lower bound of i-th constraint.
			// Thus this pair specifies i-th constraint:  coefficients * variable  >=  generalConstraintConstants
			private ArrayList generalConstraintCoefficients = new ArrayList();
			/// <summary>
			/// Appended and cleared together with generalConstraintCoefficients. LinearConstraints
			/// reads both lists by the same index and casts each entry, so the two must stay
			/// aligned and hold double[] and double respectively.
			/// </summary>
			private ArrayList generalConstraintConstants = new ArrayList();
	
			// Lower bounds of single dimensional constraints
			private SortedList simpleConstraints = new SortedList();
	
			// Upper bounds of single dimensional constraints
			private SortedList upperBoundConstraints = new SortedList();
	
			// Internal fields
			private MultiDimensionalSolverProxy multiDimensionalInstance = null;
			/// <summary>
			/// Created on first use by its getter and then reused, so it keeps the last function
			/// handed to it.
			/// </summary>
			private UniDimensionalSolverProxy uniDimensionalInstance = null;
			/// <summary>
			/// Written only by setFunction, together with differentiable. Both are meaningful only
			/// while functionSet is true.
			/// </summary>
			private bool multiDimensional = false;
			private bool differentiable = false;
			/// <summary>
			/// NaN until a uni-dimensional solve stores a result.
			/// </summary>
			private double uniDimensionalSolution = Double.NaN;
			private double[] multiDimensionalSolution = null;
			private double valueAtExtremum = Double.NaN;
			/// <summary>
			/// Set by setFunction and never reset. requireFunctionSet checks it.
			/// </summary>
			private bool functionSet = false;
			/// <summary>
			/// Set true at the end of a solve that did not throw, and false by setFunction. A solve
			/// that throws leaves it as it was.
			/// </summary>
			private bool solutionCalculated = false;
	
			// Variables to hold numerical optimization parameters

			// Algorithms to use
			private BracketingAlgorithm derivBracketingAlgorithm = null;
			/// <summary>
			/// Created lazily by their getters as AccelDerivBracketing and CubicDerivLocate, then
			/// reused for every gradient-based solve.
			/// </summary>
			private LocateAlgorithm derivLocateAlgorithm = null;
	
			private BracketingAlgorithm bracketingAlgorithm = null;
			private LocateAlgorithm locateAlgorithm = null;
	
			/// <summary>
			/// The text name of the branch the last completed solve took; getMethodUsed returns it.
			/// </summary>
			private string methodUsed = null;
	
			////////////////////// Constructor ////////////////////
			public EasySolverImplementation()
			{
			}

			// Miscellaneous methods

			public bool isMultiDimensional()
			{
				// Dimension queries go through requireFunctionSet because multiDimensional
				// defaults to false and would otherwise report an unset function as
				// uni-dimensional.
				requireFunctionSet();
				return multiDimensional;
			}
	
			public bool isUniDimensional()
			{
				requireFunctionSet();
				return !multiDimensional;
			}
	
			public bool isDifferentiable()
			{
				requireFunctionSet();
				return differentiable;
			}
	
			public double getUniDimensionalSolution()
			{
				// Throws an EasySolverException until a solve has completed for the current
				// function.
				requireSolutionCalculated();
				return uniDimensionalSolution;
			}
	
			public double[] getMultiDimensionalSolution()
			{
				requireSolutionCalculated();
				return multiDimensionalSolution;
			}
			
			public double getValueAtExtremum()
			{
				requireSolutionCalculated();
				return valueAtExtremum;
			}
			
			public bool isFunctionSet()
			{
				// No check here, so it can be called at any time.
				return functionSet;
			}

			public bool isSolutionCalculated()
			{
				return solutionCalculated;
			}		
			
			public string getMethodUsed()
			{
				requireSolutionCalculated();
				return methodUsed;
			}
			
			public void setLocal(bool local)
			{
				// Stored as the inverse, so the global field alone decides the mode.
				global = !local;
			}
	
			public bool isLocal()
			{
				return !global;
			}
	
			public void setGlobal(bool global)
			{			
				this.global = global;
			}

			public bool isGlobal()
			{
				return global;
			}
			
			// Setting and retrieving properties

			public void setFunction(Function f)
			{
				// Rejected before any field changes, so the previous function stays set.
				if (f == null)
					throw new EasySolverException("You cannot set the function to a null reference (`null'). Please provide an instance of a class, which " + 
				                              "implements either the `UniDimensionalFunction' or the `MultiDimensionalFunction' interface.");
			
				Function function = f;
	
				// The uni-dimensional test comes first, so a function that implements both
				// interfaces is treated as uni-dimensional.
				if (function is UniDimensionalFunction)
				{
					this.multiDimensional = false;
					this.differentiable = function is Derivative;
					// Handing the function to the proxy here lets solve call the library later
					// without passing the function again.
					getUniDimensionalInstance().setFunction((UniDimensionalFunction)f);
				}
				else if (function is MultiDimensionalFunction)
				{
					this.multiDimensional = true;
					this.differentiable = function is Gradient;
					getMultiDimensionalInstance().setFunction((MultiDimensionalFunction)f);
				}
				else
				{
					// Nothing has been changed yet when this throws, so the previous function and
					// flags stay as they were.
					throw new ArgumentException("Your function instance implements neither the `UniDimensionalFunction' nor the `MultiDimensionalFunction' interface.");
				}
	
				functionSet = true;
				this.function = f;
				// Setting a function, even the same one again, discards the earlier solution.
				solutionCalculated = false;
			}
	
			public Function getFunction()
			{
				requireFunctionSet();
				return this.function;
			}
	
			public void setExtremumType(ExtremumTypes extremumType)
			{
				this.extremumType = extremumType;
			}
	
			public ExtremumTypes getExtremumType()
			{
				return extremumType;
			}

			public void setTolerance(double tolerance)
			{
				this.tolerance = tolerance;
			}
	
			public double getTolerance()
			{
				return tolerance;
			}
	
			public void setMaxIterations(int maxIterations)
			{
				this.maxIterations = maxIterations;
			}
	
			public int getMaxIterations()
			{
				return maxIterations;
			}
			
			// Constraints
	
			public void setConstraints(double lowerBound, double upperBound)
			{
				// Stored as given and passed unchanged to the global uni-dimensional methods at
				// solve time.
				this.lowerBound = lowerBound;
				this.upperBound = upperBound;
			}
	
			public double getLowerBound()
			{
				return lowerBound;
			}
	
			public double getUpperBound()
			{
				return upperBound;
			}
	
			public void addGreaterThanInequality(double[] coefficients, double greaterThanValue)
			{
				// Null or empty coefficient arrays throw an ArgumentException before anything is
				// stored.
				if (coefficients == null || coefficients.Length == 0)
					throw new ArgumentException("The array of coefficients must contain at least one element");
			
				// Any new constraint marks the cached LinearConstraints stale, so the next
				// getLinearConstraints call rebuilds it.
				setLinearConstraintCacheUpToDate(false);
			
				// Check if the constraint is a single-dimensional one
				int noZeros = 0;
				// noZeros counts the non-zero coefficients, and posIndex records the first of them
				// or stays -1 when all are zero.
				int posIndex = -1;
				int i;			
			
				for (i = 0; i < coefficients.Length; i++)
				{
					if (coefficients[i] != 0)
					{
						noZeros++;
						if (posIndex < 0)
							posIndex = i;
					}
				}
				
				// A row of all zeros with a right side of 0 reads 0 >= 0, which always holds, so
				// it is dropped. An all-zero row with a non-zero right side is not dropped and
				// goes to the general list.
				bool isTautology = (noZeros == 0);
				isTautology = isTautology && (greaterThanValue == 0.0);
				
				if (!isTautology)
				{
					// A row with exactly one non-zero coefficient that is positive becomes a
					// simple lower bound. For [0, 2, 0] >= 6, posIndex is 1 and the bound is 6 / 2
					// = 3 on variable 1. A single negative coefficient would reverse the
					// inequality when divided, so such rows stay general.
					if (noZeros == 1 && coefficients[posIndex] > 0)
						addLowerBoundConstraint(posIndex, (greaterThanValue / coefficients[posIndex]));
					else
					{
						// The caller's array itself is stored, not a copy, so later changes to it
						// alter this constraint.
						generalConstraintCoefficients.Add(coefficients);
						generalConstraintConstants.Add(greaterThanValue);
					}
				}
			}
			
			public void addLessThanInequality(double[] coefficients, double lessThanValue)
			{
				if (coefficients == null || coefficients.Length == 0)
					throw new ArgumentException("The array of coefficients must contain at least one element");
			
				setLinearConstraintCacheUpToDate(false);
	
				// Negating both sides turns a <= row into a >= row, and a new array leaves the
				// caller's one untouched. For example, [1, 0] <= 4 becomes [-1, 0] >= -4, which
				// has a single negative coefficient and so lands in the general list rather than
				// among the bounds.
				double[] newCoefficients = new double[coefficients.Length];
				for (int i = 0; i < newCoefficients.Length; i++)
				{
					newCoefficients[i] = -coefficients[i];
				}
				addGreaterThanInequality(newCoefficients, (-lessThanValue));
			}
	
			public void addEqualityConstraint(double[] coefficients, double equalToValue)
			{
				// An equality is stored as two inequalities. With a single positive coefficient,
				// the >= half becomes a simple lower bound and the <= half a general row. Adding
				// the same such equality twice therefore throws on the duplicate lower-bound key.
				addGreaterThanInequality(coefficients, equalToValue);
				addLessThanInequality(coefficients, equalToValue);
			}
			
			public void addLowerBoundConstraint(int variableIndex, double greaterThanValue)
			{
				setLinearConstraintCacheUpToDate(false);
				// SortedList.Add throws an ArgumentException if this variable index already has a
				// lower bound. Entries are kept sorted by index.
				simpleConstraints.Add(variableIndex, greaterThanValue);
			}
	
			public void addUpperBoundConstraint(int variableIndex, double lessThanValue)
			{
				setLinearConstraintCacheUpToDate(false);
				// Upper bounds are kept apart here and turned into general rows only when
				// LinearConstraints is built, because that step needs the function's dimension
				// count.
				upperBoundConstraints.Add(variableIndex, lessThanValue);
			}

			public void removeAllConstraints()
			{
				// The cache is marked stale before the lists are emptied, so the next lookup
				// builds an empty LinearConstraints and solve treats the problem as unconstrained.
				setLinearConstraintCacheUpToDate(false);
				this.generalConstraintCoefficients.Clear();
				this.generalConstraintConstants.Clear();
				this.simpleConstraints.Clear();
				this.upperBoundConstraints.Clear();
			}			

			// Numerical Optimization Method specific Properties
	
			public void setNoSubIntervals(int noSubIntervals)
			{
				this.noSubIntervals = noSubIntervals;
			}
	
			public int getNoSubIntervals()
			{
				return noSubIntervals;
			}
			
			// Initial Point for uni / multi dimensional functions

			public void setInitialPoint(double initialPoint)
			{
				// NaN or an infinity throws an ArgumentException, and the stored point keeps its
				// previous value.
				if (Double.IsNaN(initialPoint) || Double.IsInfinity(initialPoint))
				{
					throw new ArgumentException("Invalid initial point, must be a valid rational number.");
				}
				
				this.uniDimensionalInitialPoint = initialPoint;
			}
			
			public double getUniDimensionalInitialPoint()
			{
				return uniDimensionalInitialPoint;
			}
			
			public void setInitialPoint(double[] initialPoint)
			{
				if (initialPoint == null || initialPoint.Length == 0)
					throw new ArgumentException("Initial point cannot be `null'.");

				// The array is kept by reference, so later changes by the caller show up in the
				// next solve.
				this.multiDimensionalInitialPoint = initialPoint;
			}
			
			public double[] getMultiDimensionalInitialPoint()
			{
				// With no point set, a zero vector as long as the function's dimension count is
				// returned. requireMultiDimensionalFunctionSet throws first when no function or a
				// uni-dimensional one is set.
				if (multiDimensionalInitialPoint == null)
				{	
					requireMultiDimensionalFunctionSet();			
					int n = getNoFunctionDimensions();
					double[] result = new double[n];
					
					for (int i = 0; i < result.Length; i++)
						result[i] = 0.0;
						
					return result;
				}
				else
					return multiDimensionalInitialPoint;
			}
			
			// Solve and get Methods
	
			public void solve()
			{
				// Throws before any branch runs if no function has been set.
				requireFunctionSet();
				
				if (isUniDimensional())
				{
					double solution;
				
					// The unbraced if/else pairs bind as indented: the outer else belongs to
					// isLocal and the inner ones to isDifferentiable.
					if (isLocal())
						if (isDifferentiable())
						{
							methodUsed = "UniDimensional.SeekNextExtremeDeriv";				
							solution = getUniDimensionalInstance().seekNextExtremeDeriv(extremumType, getUniDimensionalInitialPoint(), tolerance, maxIterations);
						}
						else
						{
							methodUsed = "UniDimensional.SeekNextExtreme";
							solution =  getUniDimensionalInstance().seekNextExtreme(extremumType, getUniDimensionalInitialPoint(), tolerance, maxIterations);
						}
					else
						if (isDifferentiable())
						{
							methodUsed = "UniDimensional.GlobalExtremeDeriv";				
							// The global methods search between lowerBound and upperBound and
							// ignore the initial point. They receive noSubIntervals - 1, so the
							// default 100 arrives as 99.
							solution = getUniDimensionalInstance().globalExtremeDeriv(extremumType, lowerBound, upperBound, 
							                                                    noSubIntervals - 1, tolerance, maxIterations);					
						}
						else
						{
							methodUsed = "UniDimensional.GlobalExtreme";											
							solution = getUniDimensionalInstance().globalExtreme(extremumType, lowerBound, upperBound, 
							                                              noSubIntervals - 1, tolerance, maxIterations);
						}
	
					setUniDimensionalSolution(solution);
				}
				else
				{
					double[] solution;
				
					// Constraints are checked before the local/global flag, so any constraint
					// forces the Rosen method. isConstrained builds or reuses the cached
					// LinearConstraints.
					if (isConstrained())
					{
						// Only gradient functions can take the constrained path. Otherwise an
						// ArgumentException is thrown and no method name is recorded.
						if (!this.isDifferentiable())
							throw new ArgumentException("The given function is not differentiable. Currently, you can only solve linearly constrained problems for functions, which are differentiable. Please contact us on the online forum at http://forum.example/support for technical support.");
					
						methodUsed = "MultiDimensional.LinearConstraintRosen";
						// Fetched again after isConstrained, which returns the same cached object.
						// General rows, including converted upper bounds, and simple lower bounds
						// reach the library, with tolerance used as the projection tolerance.
						LinearConstraints linearConstraints = getLinearConstraints();
					
						solution = getMultiDimensionalInstance().linearConstraintRosen(extremumType, getMultiDimensionalInitialPoint(), 
						                                                                linearConstraints.getGeneralCoefficients(), linearConstraints.getGeneralConstants(), 
						                                                                linearConstraints.getSimpleIndices(), linearConstraints.getSimpleLowerBounds(),
						                                                                tolerance);
					}			
					else if (isLocal())
					{
						if (isDifferentiable())
						{
							methodUsed = "MultiDimensional.DerivFletcherReeves";
							// Arguments in order are: extremum type, start point, derivative
							// bracketing and locate algorithms, tolerance as minimum distance, the
							// fixed bracketing parameter 1.5, tolerance, maxIterations, and
							// tolerance as fractional tolerance.
							solution = getMultiDimensionalInstance().derivFletcherReeves(extremumType,
				         	                                                           getMultiDimensionalInitialPoint(),
											                                           this.getDerivBracketingAlgorithm(),
											                                           this.getDerivLocateAlgorithm(),
						                       			                               tolerance,
						                                          		               this.getDerivBracketingAlgorithmParameter(),
				                                                    	               tolerance,
						                                                               maxIterations,
						                                                               tolerance);
						}
						else
						{
							methodUsed = "MultiDimensional.NelderMead";						
							// Nelder-Mead receives only the extremum type, the start point and the
							// tolerance.
							solution = getMultiDimensionalInstance().nelderMead(extremumType, getMultiDimensionalInitialPoint(), tolerance);
						}
					}
					else
					{
						if (!isDifferentiable())
						{
							methodUsed = "MultiDimensional.GlobalAnnealing";
							// Non-gradient case: fixed-radius annealing with 100 steps, initial
							// temperature 10, alpha 3, radius 1000, and 25 iterations per step.
							// tolerance is used as the fractional tolerance.
							solution = getMultiDimensionalInstance().globalAnnealing(extremumType,
				         	                                                           getMultiDimensionalInitialPoint(),
									                                                   100,
										                                               10.0,
											                                           3.0,
										                                               1000.0,
											                                           tolerance,
													                                   25);
						}
						else
						{
							// The gradient branch reports the same method name. It calls the
							// annealing overload that takes the derivative bracketing and locate
							// algorithms with FLETCHER_REEVES.
							methodUsed = "MultiDimensional.GlobalAnnealing";
		
							solution = getMultiDimensionalInstance().globalAnnealing(extremumType,
				         	                                                           getMultiDimensionalInitialPoint(),
															                           100,
					   					                                           10.0,
				                                                                       3.0,
															                           getDerivBracketingAlgorithm(),
															                           getDerivLocateAlgorithm(),
				                                                                       tolerance,
														                               this.getDerivBracketingAlgorithmParameter(),
															                           tolerance,
															                           maxIterations,
															                           tolerance,
															                           AnnealingAlgorithmTypes.FLETCHER_REEVES);
						}
					}
	
					// Stores the vector and evaluates the function at it for valueAtExtremum.
					setMultiDimensionalSolution(solution);
				}
				
				// Reached only if no branch threw, so a failed solve leaves the previous flag and
				// result in place.
				this.solutionCalculated = true;
			}

			private UniDimensionalSolverProxy getUniDimensionalInstance()
			{
				// Built once on first use and then reused for every later call.
				if (uniDimensionalInstance == null)
					uniDimensionalInstance = this.createUniDimensionalSolverInstance();

				return uniDimensionalInstance;
			}

			private MultiDimensionalSolverProxy getMultiDimensionalInstance()
			{
				if (multiDimensionalInstance == null)
					multiDimensionalInstance = this.createMultiDimensionalSolverInstance();

				return multiDimensionalInstance;
			}
			
			private BracketingAlgorithm getDerivBracketingAlgorithm()
			{
				// Created on first use and reused, so every gradient-based solve shares the same
				// bracketing instance.
				if (derivBracketingAlgorithm == null)
					derivBracketingAlgorithm = new AccelDerivBracketing();
			
				return derivBracketingAlgorithm;
			}
		
			private double getDerivBracketingAlgorithmParameter()
			{
				// Fixed bracketing parameter passed to Fletcher-Reeves and gradient annealing; it
				// cannot be set from outside.
				return 1.5;
			}
		
			private LocateAlgorithm getDerivLocateAlgorithm()
			{
				if (derivLocateAlgorithm == null)
					derivLocateAlgorithm = new CubicDerivLocate();
			
				return derivLocateAlgorithm;
			}

			private int getNoFunctionDimensions()
			{
				try
				{
					// A uni-dimensional or null function makes this cast or call throw, and any
					// exception here yields 0 dimensions.
					return ((MultiDimensionalFunction)function).GetNoDimensions();
				}
				catch (Exception)
				{
					return 0;
				}
			}

			private void setUniDimensionalSolution(double solution)
			{
				uniDimensionalSolution = solution;
				
				try
				{
					// Any exception from evaluating the function is swallowed, so valueAtExtremum
					// keeps its previous value, which is NaN before the first success.
					valueAtExtremum = ((UniDimensionalFunction)function).GetValueAt(solution);
				}
				catch (Exception)
				{
				}
			}
			
			private void setMultiDimensionalSolution(double[] solution)
			{
				multiDimensionalSolution = solution;
				
				try
				{
					valueAtExtremum = ((MultiDimensionalFunction)function).GetValueAtVector(solution);
				}
				catch (Exception)
				{
				}
			}
			
			// Require-Methods

			private void requireSolutionCalculated()
			{
				// The thrown message depends on whether a function is set; see
				// getNotCalculatedYetException.
				if (!isSolutionCalculated())
					throw getNotCalculatedYetException();
			}
	
			private void requireFunctionSet()
			{
				// Checked by dimension queries, getFunction and solve before they read state that
				// setFunction fills in.
				if (!isFunctionSet())
					throw new EasySolverException("The function is not set. Please call the `setFunction' method in order to " + 
					                          "set the function.");
			}
			
			private void requireMultiDimensionalFunctionSet()
			{
				// isMultiDimensional runs requireFunctionSet itself, so this throws for a missing
				// function as well as for a uni-dimensional one.
				if (!isMultiDimensional())
					throw new EasySolverException("The set function is not multi-dimensional.");
			}
			
			private bool isLinearConstraintCacheUpToDate()
			{
				return linearConstraintCacheUpToDate;
			}
	
			private void setLinearConstraintCacheUpToDate(bool isUpToDate)
			{
				this.linearConstraintCacheUpToDate = isUpToDate;
			}

			private bool isConstrained()
			{				
				// A problem counts as constrained when the built object has any general row,
				// converted upper bounds included, or any simple lower bound.
				return !getLinearConstraints().isEmpty();
			}
			
			private LinearConstraints getLinearConstraints()
			{	
				// Rebuilds only after a constraint method cleared the flag. The dimension count is
				// read at build time, and setFunction does not clear the flag.
				if (!this.isLinearConstraintCacheUpToDate())
				{
					cachedLinearConstraints = new LinearConstraints(this.generalConstraintCoefficients, this.generalConstraintConstants,
					                                                this.simpleConstraints, this.upperBoundConstraints, this.getNoFunctionDimensions());
				}
				
				this.setLinearConstraintCacheUpToDate(true);
				return cachedLinearConstraints;
			}

			private EasySolverException getNotCalculatedYetException()
			{
				string exceptionMessage = "The solution has not yet been calculated.";
		
				// The hint tells the caller whether setFunction is still missing or only solve.
				if (isFunctionSet())
					exceptionMessage = exceptionMessage + " Please run the `solve' method first.";
				else
					exceptionMessage = exceptionMessage + " Please set the function by calling the `setFunction' method and then call the `solve' method.";
				
				return new EasySolverException(exceptionMessage);
			}
	
			private UniDimensionalSolverProxy createUniDimensionalSolverInstance()
			{
				try
				{
					UniDimensionalSolverProxy instance = new UniDimensionalSolverProxy();
					return instance;
				}
				catch (Exception exception)
				{
					// Any constructor failure is rethrown as ReferencedServiceException, with the
					// original exception passed along as its second argument.
					throw new ReferencedServiceException("Exception caught while instantiating the UniDimensionalSolver class. Nested exception is: ", exception);
				}
			}
	
			private MultiDimensionalSolverProxy createMultiDimensionalSolverInstance()
			{
				try
				{
					MultiDimensionalSolverProxy instance = new MultiDimensionalSolverProxy();
					return instance;
				}
				catch (Exception exception)
				{
					throw new ReferencedServiceException("Exception caught while instantiating the MultiDimensionalSolver class. Nested exception is: ", exception);
				}
			}	

			// Class to wrap optimization library, since COM exporting does not allow overloading, while
			// C# library calling does allow overloading.

			private class UniDimensionalSolverProxy
			{
				/// <summary>
				/// Owns one library solver and forwards each lower-case method to it with the
				/// arguments unchanged.
				/// </summary>
				private UniDimensionalSolver reference = null;
	
				public UniDimensionalSolverProxy()
				{
					reference = new UniDimensionalSolver();
				}
	
				public UniDimensionalSolverProxy(UniDimensionalFunction instanceOfUniDimensionalFunction)
				{
					reference = new UniDimensionalSolver(instanceOfUniDimensionalFunction);
				}
	
				public void setFunction(UniDimensionalFunction instanceOfUniDimensionalFunction)
				{
					// Makes the library solver work on this function for all later calls through
					// this proxy.
					reference.SetFunction(instanceOfUniDimensionalFunction);
				}

				public double seekExtremeValueUnidir(double initialPoint, BracketingAlgorithm bracketingAlgorithm, LocateAlgorithm locateAlgorithm,
				                                     double minDistance, double bracketingParameter, double tolerance, int maxIterations)
				{
					return reference.SeekExtremeValueUnidir(initialPoint, bracketingAlgorithm, locateAlgorithm, minDistance, bracketingParameter, tolerance, maxIterations);
				}

				public Extremum seekExtremeUnidir(double initialPoint, BracketingAlgorithm bracketingAlgorithm, LocateAlgorithm locateAlgorithm,
				                                     double minDistance, double bracketingParameter, double tolerance, int maxIterations)
				{
					return reference.SeekExtremeUnidir(initialPoint, bracketingAlgorithm, locateAlgorithm, minDistance, bracketingParameter, tolerance, maxIterations);
				}
				
				public double seekExtremeBidir(double initialPoint, BracketingAlgorithm bracketingAlgorithm, LocateAlgorithm locateAlgorithm,
				                                     double minDistance, double bracketingParameter, double tolerance, int maxIterations)
				{
					return reference.SeekExtremeBidir(initialPoint, bracketingAlgorithm, locateAlgorithm, minDistance, bracketingParameter, tolerance, maxIterations);
				}

				public double seekNextExtreme(ExtremumTypes extremumType, double initialPoint,
				                                     double tolerance, int maxIterations)
				{
					return reference.SeekNextExtreme(extremumType, initialPoint,
															tolerance, maxIterations);
				}

				public double seekNextExtreme(ExtremumTypes extremumType, double initialPoint,
				                                     double tolerance, BracketingAlgorithm[] bracketingAlgorithm,
				                                     LocateAlgorithm[] locateAlgorithm, int maxIterations)
				{
					return reference.SeekNextExtreme(extremumType, initialPoint,
															tolerance, bracketingAlgorithm,
															locateAlgorithm, maxIterations);
				}

				public double seekNextExtremeDeriv(ExtremumTypes extremumType, double initialPoint, double tolerance, int maxIterations)
				{
					return reference.SeekNextExtremeDeriv(extremumType, initialPoint,
				                                                   tolerance, maxIterations);
				}
				
				public double seekNextExtremeDeriv(ExtremumTypes extremumType, double initialPoint, double tolerance,
				                                     BracketingAlgorithm[] bracketingAlgorithm, LocateAlgorithm[] locateAlgorithm,
				                                     int maxIterations)
				{
					return reference.SeekNextExtremeDeriv(extremumType, initialPoint,
															tolerance, bracketingAlgorithm,
															locateAlgorithm, maxIterations);
				}
				
				public double globalExtremeDeriv(ExtremumTypes extremumType, double lowerBound, double upperBound, int noSubIntervals,
				                                     double tolerance, int maxIterations)
				{
			
					return reference.GlobalExtremeDeriv(extremumType, lowerBound, upperBound, noSubIntervals,
				                                                   tolerance, maxIterations);
				}
				
				public double globalExtremeDeriv(ExtremumTypes extremumType, double lowerBound, double upperBound, int noSubIntervals,
				                                     double tolerance, BracketingAlgorithm[] bracketingAlgorithm, LocateAlgorithm[] locateAlgorithm, int maxIterations)
				{
			
					return reference.GlobalExtremeDeriv(extremumType, lowerBound, upperBound, noSubIntervals,
															tolerance, bracketingAlgorithm, locateAlgorithm, maxIterations);
				}
	
				public double globalExtreme(ExtremumTypes extremumType, double lowerBound, double upperBound, int noSubIntervals,
				                                     double tolerance, int maxIterations)
				{	
					return reference.GlobalExtreme(extremumType, lowerBound, upperBound, noSubIntervals,
				                                                   tolerance, maxIterations);
				}
	
				public double globalExtreme(ExtremumTypes extremumType, double lowerBound, double upperBound, int noSubIntervals,
				                                     double tolerance, BracketingAlgorithm[] bracketingAlgorithm, LocateAlgorithm[] locateAlgorithm, int maxIterations)
				{
			
					return reference.GlobalExtreme(extremumType, lowerBound, upperBound, noSubIntervals,
				                                                   tolerance, bracketingAlgorithm, locateAlgorithm, maxIterations);
				}
			}

			// Class to wrap optimization library, since COM exporting does not allow overloading, while
			// C# library calling does allow overloading.

			private class MultiDimensionalSolverProxy
			{
				/// <summary>
				/// Owns one library solver and forwards each lower-case method to it with the
				/// arguments unchanged, as the uni-dimensional proxy does.
				/// </summary>
				private MultiDimensionalSolver reference = null;
	
				public MultiDimensionalSolverProxy()
				{
					reference = new MultiDimensionalSolver();
				}
	
				public MultiDimensionalSolverProxy(MultiDimensionalFunction instanceOfMultiDimensionalFunction)
				{
					reference = new MultiDimensionalSolver(instanceOfMultiDimensionalFunction);
				}
	
				public void setFunction(MultiDimensionalFunction instanceOfMultiDimensionalFunction)
				{
					reference.SetFunction(instanceOfMultiDimensionalFunction);
				}
				
				///////////////////// Non Gradient ///////////////////////////////////////
				
				public double[] nelderMead(ExtremumTypes extremumType, double[] initialPoint, double tolerance)
				{
					return reference.NelderMead(extremumType, initialPoint, tolerance);
				}

				public double[] powell(ExtremumTypes extremumType, double[] initialPoint, double[][] initialDirections, BracketingAlgorithm bracketingAlgorithm, 
				                                                        LocateAlgorithm locateAlgorithm, double minDistance, double bracketingParameter, double tolerance, int maxIterations, double fractionalTolerance)
				{
					return reference.Powell(extremumType, initialPoint, initialDirections, bracketingAlgorithm, locateAlgorithm, minDistance, bracketingParameter, tolerance, maxIterations, fractionalTolerance);
				}
				
				/////////////////////// Gradient //////////////////////////////////////////
	
				public double[] derivSteepestDescent(ExtremumTypes extremumType, double[] initialPoint, BracketingAlgorithm bracketingAlgorithm, LocateAlgorithm locateAlgorithm, 
				                                                        double minDistance, double bracketingParameter, double tolerance, int maxIterations, double fractionalTolerance)
				{
					return reference.DerivSteepestDescent(extremumType, initialPoint, bracketingAlgorithm, locateAlgorithm, minDistance, bracketingParameter, tolerance, maxIterations, fractionalTolerance);
				}
	
				public double[] derivFletcherPowell(ExtremumTypes extremumType, double[] initialPoint, BracketingAlgorithm bracketingAlgorithm, LocateAlgorithm locateAlgorithm, 
				                                                        double minDistance, double bracketingParameter, double tolerance, int maxIterations, double fractionalTolerance)
				{
					return reference.DerivFletcherPowell(extremumType, initialPoint, bracketingAlgorithm, locateAlgorithm, minDistance, bracketingParameter, tolerance, maxIterations, fractionalTolerance);
				}
	
				public double[] derivBFGS(ExtremumTypes extremumType, double[] initialPoint, BracketingAlgorithm bracketingAlgorithm, LocateAlgorithm locateAlgorithm, 
				                                                        double minDistance, double bracketingParameter, double tolerance, int maxIterations, double fractionalTolerance)
				{
					return reference.DerivBFGS(extremumType, initialPoint, bracketingAlgorithm, locateAlgorithm, minDistance, bracketingParameter, tolerance, maxIterations, fractionalTolerance);
				}
	
				public double[] derivPolakRiviere(ExtremumTypes extremumType, double[] initialPoint, BracketingAlgorithm bracketingAlgorithm, LocateAlgorithm locateAlgorithm, 
				                                                        double minDistance, double bracketingParameter, double tolerance, int maxIterations, double fractionalTolerance)
				{
					return reference.DerivPolakRiviere(extremumType, initialPoint, bracketingAlgorithm, locateAlgorithm, minDistance, bracketingParameter, tolerance, maxIterations, fractionalTolerance);
				}
	
				public double[] derivFletcherReeves(ExtremumTypes extremumType, double[] initialPoint, BracketingAlgorithm bracketingAlgorithm, LocateAlgorithm locateAlgorithm, 
				                                                        double minDistance, double bracketingParameter, double tolerance, int maxIterations, double fractionalTolerance)
				{				
					return reference.DerivFletcherReeves(extremumType, initialPoint, bracketingAlgorithm, locateAlgorithm, minDistance, bracketingParameter, tolerance, maxIterations, fractionalTolerance);				
				}
	
				
				/////////////////////// Linearly Constrained Minimization //////////////////////////////////////////
				
				public double[] linearConstraintRosen(ExtremumTypes extremumType, double[] initialPoint, double[][] coeffGeneral,
													  double[] constGeneral, int[] simpleIndex, double[] lowerBounds, double projectionTolerance)				
				{
					// simpleIndex and lowerBounds are parallel arrays. coeffGeneral[i] and
					// constGeneral[i] describe the i-th >= row.
					return reference.LinearConstraintRosen(extremumType, initialPoint, coeffGeneral, constGeneral, simpleIndex, lowerBounds, projectionTolerance);
				}
				
				
				/////////////////////// Global Optimization ////////////////////////////////////////////////////////
				
				/// Calls the simulated annealing algorithm using an exponential fixed cooling schedule with predefined values.
				public double[] globalAnnealing(ExtremumTypes extremumType, double[] initialPoint,
				                                   int annealingSteps, double initialTemperature, double alpha,
				                                   double radius, double fractionalTolerance, int stepIterations)
				{
					return reference.GlobalAnnealing(extremumType, initialPoint,
							                            annealingSteps, initialTemperature, alpha,
							                            radius, fractionalTolerance, stepIterations);
				}
				
				/// Calls the simulated annealing algorithm using a self-configurating radius which is being adjusted according to temperature changes and the provided algorithm
				/// (using bracketing and locate methods for each new point next to the existing ones, as well as parameter to control the algorithm-specific accuracy).
				public double[] globalAnnealing(ExtremumTypes extremumType, double[] initialPoint, int annealingSteps,
				                                        double initialTemperature, double alpha, BracketingAlgorithm bracketingAlgorithm,
				                                        LocateAlgorithm locateAlgorithm, double minDistance, double bracketingParameter, double tolerance,
				                                        int maxIterations, double fractionalTolerance, AnnealingAlgorithmTypes algorithmUsed)
				{
															
					return reference.GlobalAnnealing(extremumType, initialPoint,
					                                 annealingSteps, initialTemperature, alpha,
					                                 bracketingAlgorithm, locateAlgorithm,
					                                 minDistance, bracketingParameter, tolerance,
					                                 maxIterations, fractionalTolerance, algorithmUsed);
				}
			}

			/// <summary>
			/// A snapshot of the four constraint collections in the array form the Rosen method
			/// takes: general rows with their constants, plus parallel arrays of simple variable
			/// indices and lower bounds.
			/// </summary>
			private class LinearConstraints
			{
				private double[][] generalCoefficients;
				private double[] generalConstants;
				private int[] simpleIndices;
				private double[] simpleLowerBounds;
				
				public LinearConstraints(ArrayList generalConstraintCoefficients, ArrayList generalConstraintConstants, SortedList simpleConstraints, 
				                         SortedList upperBoundConstraints, int noDimensions)
				{					
					ArrayList newCoefficients = new ArrayList();
					ArrayList newConstants = new ArrayList();

					int noGeneral = generalConstraintCoefficients.Count;
					int noUpperBounds = upperBoundConstraints.Count;
					int noSimple = simpleConstraints.Count;

					// General rows are copied in insertion order. The coefficient arrays
					// themselves are shared, not duplicated.
					if (noGeneral > 0)
					{
						for (int i = 0; i < noGeneral; i++)
						{
							double[] tmpCoefficients = (double[])generalConstraintCoefficients[i];
							double tmpConstant = (double)generalConstraintConstants[i];
						
							newCoefficients.Add(tmpCoefficients);
							newConstants.Add(tmpConstant);
						}
					}

					// Sized from the lower-bound count, so both arrays are empty, not null, when
					// there are no simple bounds.
					simpleIndices = new int[noSimple];
					simpleLowerBounds = new double[noSimple];
					
					// Simple lower bounds
					IList indices = simpleConstraints.GetKeyList();
					// The key and value lists of a SortedList are ordered by key, so simpleIndices
					// comes out ascending with simpleLowerBounds aligned to it.
					IList lowerBounds = simpleConstraints.GetValueList();
					
					for (int i = 0; i < simpleConstraints.Count; i++)
					{
						int tmpIndex = (int)indices[i];
						double tmpLowerBound = (double)lowerBounds[i];
						
						simpleIndices[i] = tmpIndex;
						simpleLowerBounds[i] = tmpLowerBound;
					}
				
					// Simple upper bounds
					IList index = upperBoundConstraints.GetKeyList();
					IList upperBound = upperBoundConstraints.GetValueList();

					for (int i = 0; i < upperBoundConstraints.Count; i++)
					{
						int tmpIndex = (int)index[i];
						double tmpUpperBound = (double)upperBound[i];
					
						// Each upper bound x_i <= u becomes the >= row -x_i >= -u. For index 1, u
						// = 5 and three dimensions, the row is [0, -1, 0] with constant -5. The
						// index must be below noDimensions, so with 0 dimensions this assignment
						// throws.
						double[] tmpCoefficients = new double[noDimensions];
						tmpCoefficients[tmpIndex] = -1.0;
					
						newCoefficients.Add(tmpCoefficients);
						newConstants.Add(-tmpUpperBound);
					}
					
					// General rows come first in insertion order, followed by the converted upper
					// bounds in ascending index order.
					generalCoefficients = new double[newCoefficients.Count][];
					generalConstants = new double[newCoefficients.Count];			
					
					for (int i = 0; i < generalCoefficients.Length; i++)
					{
						generalCoefficients[i] = (double[])newCoefficients[i];
						generalConstants[i] = (double)newConstants[i];
					}
				}

				public bool isEmpty()
				{
					// Upper bounds count through generalCoefficients, since they were converted
					// into general rows above.
					return generalCoefficients.Length == 0 && simpleIndices.Length == 0;
				}
				
				public double[][] getGeneralCoefficients()
				{
					return generalCoefficients;
				}
				
				public double[] getGeneralConstants()
				{
					return generalConstants;
				}

				public int[] getSimpleIndices()
				{
					return simpleIndices;
				}

				public double[] getSimpleLowerBounds()
				{
					return simpleLowerBounds;
				}
			}
		}
	}
}
