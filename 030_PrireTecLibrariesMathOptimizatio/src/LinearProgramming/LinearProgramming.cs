/*
 * Solves linear programs with a tableau simplex and builds analyses on top of that solver:
 * objective values, constraint slack, grids of optima under shifted objective coefficients,
 * scenario values and the dual problem. The public LinearProgramming class creates one
 * LinearProgrammingImplementation in its constructor and forwards each call to it unchanged. Each
 * problem is given as objective coefficients plus inequality and equality rows that hold N
 * variable coefficients followed by a constant at index N. multiLinearSimplex scales those rows
 * into a tableau, runs simplx on it and reads the solution back through the basis indices. The
 * grid, shifted, scenario and dual routines each reduce to one or more multiLinearSimplex calls,
 * and dualSolve first assembles the dual with dualCoeff, dualInequal and dualEqual.
 */
using System;

namespace PrireTec.Libraries.Math.Optimization.LinearProgramming
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public partial class LinearProgramming
	{
		/// <summary>
		/// Every public method forwards to this one instance, which the constructor creates, so all
		/// calls on a LinearProgramming object reach the same implementation object.
		/// </summary>
		private LinearProgrammingImplementation reference = null;
		
		public LinearProgramming()
		{
			reference = new LinearProgrammingImplementation();
		}

        /// <summary>
        /// Takes the variable, inequality and equality counts from the array lengths.
        /// </summary>
        public double[] MultiLinearSimplex(ExtremumTypes extremumType, double[] coefficients, double[][] inequalityConstraints, double[][] equalityConstraints)
        {
            return reference.multiLinearSimplex(extremumType, coefficients, inequalityConstraints, equalityConstraints);
        }

        /// <summary>
        /// Here the explicit counts, not the array lengths, decide how many rows and columns are
        /// read.
        /// </summary>
        public double[] MultiLinearSimplex(ExtremumTypes extremumType, double[] coefficients, int numberOfVariables, double[][] inequalityConstraints, int numberOfInequalities, double[][] equalityConstraints, int numberOfEqualities)
        {
            return reference.multiLinearSimplex(extremumType, coefficients, numberOfVariables, inequalityConstraints, numberOfInequalities, equalityConstraints, numberOfEqualities);
        }

        public double FunctionValue(double[] coefficients, double[] coordinateValues)
        {
            return reference.functionValue(coefficients, coordinateValues);
        }

        public double[] SolutionSlack(double[][] inequalities, double[] multiSimplexSolution)
        {
            return reference.solutionSlack(inequalities, multiSimplexSolution);
        }

        /// <summary>
        /// The result has noShiftsOfFirst rows and noShiftsOfSecond columns, and each cell is a
        /// separate simplex solve.
        /// </summary>
        public double[][] SensitivityGrid(ExtremumTypes extremumType, double[] coefficients, double[][] inequalityConstraints, double[][] equalityConstraints, int noShiftsOfFirst, int noShiftsOfSecond, int middleIndexOfFirst, int middleIndexOfSecond, int firstSelectedIndex, int secondSelectedIndex, double percentageShiftOfFirst, double percentageShiftOfSecond)
        {
            return reference.sensitivityGrid(extremumType, coefficients, inequalityConstraints, equalityConstraints, noShiftsOfFirst, noShiftsOfSecond, middleIndexOfFirst, middleIndexOfSecond, firstSelectedIndex, secondSelectedIndex, percentageShiftOfFirst, percentageShiftOfSecond);
        }

        public double[] ScenarioAnalysisCor(ExtremumTypes extremumType, double[] coefficients, double[][] inequalityConstraints, double[][] equalityConstraints, double[] percentageShiftsOfCoefficients, double[] shiftsOfInequalities, double[] shiftsOfEqualities)
        {
            return reference.scenarioAnalysisCor(extremumType, coefficients, inequalityConstraints, equalityConstraints, percentageShiftsOfCoefficients, shiftsOfInequalities, shiftsOfEqualities);
        }

        public double ScenarioAnalysis(ExtremumTypes extremumType, double[] coefficients, double[][] inequalityConstraints, double[][] equalityConstraints, double[] percentageShiftsOfCoefficients, double[] shiftsOfInequalities, double[] shiftsOfEqualities)
        {
            return reference.scenarioAnalysis(extremumType, coefficients, inequalityConstraints, equalityConstraints, percentageShiftsOfCoefficients, shiftsOfInequalities, shiftsOfEqualities);
        }

        public double[] DualCoeff(double[] coefficients, double[][] inequalityConstraints, double[][] equalityConstraints)
        {
            return reference.dualCoeff(coefficients, inequalityConstraints, equalityConstraints);
        }

        public double[][] DualInequal(double[] coefficients, double[][] inequalityConstraints, double[][] equalityConstraints, bool[] positivity)
        {
            return reference.dualInequal(coefficients, inequalityConstraints, equalityConstraints, positivity);
        }

        public double[][] DualEqual(double[] coefficients, double[][] inequalityConstraints, double[][] equalityConstraints, bool[] positivity)
        {
            return reference.dualEqual(coefficients, inequalityConstraints, equalityConstraints, positivity);
        }

        /// <summary>
        /// Returns one value per inequality and one per equality, after the split equality pairs of
        /// the dual are folded back together.
        /// </summary>
        public double[] DualSolve(double[] coefficients, double[][] inequalityConstraints, double[][] equalityConstraints, bool[] positivity)
        {
            return reference.dualSolve(coefficients, inequalityConstraints, equalityConstraints, positivity);
        }

        public double DualSensitivity(double[] dualSolution, double[] boundaryShifts)
        {
            return reference.dualSensitivity(dualSolution, boundaryShifts);
        } 

        private partial class LinearProgrammingImplementation
        {
            /// <summary>
            /// A null array counts as zero rows, and null coefficients count as zero variables,
            /// before the explicit-count overload is called.
            /// </summary>
            public virtual double[] multiLinearSimplex(ExtremumTypes extremumType, double[] coefficients, double[][] inequalityConstraints, double[][] equalityConstraints)
            {
                int numberOfVariables = 0;
                int numberOfInequalities = 0;
                int numberOfEqualities = 0;

                if (coefficients != null)
                    numberOfVariables = coefficients.Length;

                if (inequalityConstraints != null)
                    numberOfInequalities = inequalityConstraints.Length;

                if (equalityConstraints != null)
                    numberOfEqualities = equalityConstraints.Length;

                return multiLinearSimplex(extremumType, coefficients, numberOfVariables, inequalityConstraints, numberOfInequalities, equalityConstraints, numberOfEqualities);
            }

            /// <summary>
            /// Every row is scaled so its constant column is nonnegative, the tableau goes to
            /// simplx, and the basis is then mapped back to per-variable values.
            /// </summary>
            public virtual double[] multiLinearSimplex(ExtremumTypes extremumType, double[] f_coeffs, int N, double[][] ineq_constraints, int ni, double[][] eq_constraints, int ne)
            {
                /* Returns the solution to the given linear problem using the simplex method
                * max($0) = $1x1 + $1x2 + ... + $1xN + $0
                * restricted to
                * $2x1 + $3x2 + ... + $4xN       <=  ($5)
                * $2x1 + $3x2 + ... + $4xN       >=  -($5)
                * ............      <=  (...)
                * ............      >=  (...)
                * $2x1 + $3x2 + ... + $4xN       <=  ($5)
                * $2x1 + $3x2 + ... + $4xN       >=  -($5)
                * $6x1 + $7x2 + ... + $8xN      =   ($9)
                * ............       =   (...)
                * $6x1 + $7x2 + ... + $8xN      =   ($9)
                *
                * notation:
                *  N - number of variables
                *  ni - number of inequalities
                *  ne - number of equalities
                *  ni + ne - the total number of constraints
                *  a - row index in TableRes (the semicolumn vector attached to the returned table)
                *  b - number of systems obtained from inequalities
                *
                */

                int a = 0;
                // a, declared above, and b count the inequality rows placed with a positive
                // constant and with a nonpositive one. Every inequality lands in exactly one
                // group, so a + b ends up equal to ni.
                int b = 0;
                // c is handed to simplx as the equality count.
                int c = ne;
                // d is the total number of constraint rows in the tableau.
                int d = (ni + ne);

                /* Start the initialization step */

                double[][] res = new double[d + 2][];

                int i;
                // Allocates d + 2 rows. Row 0 holds the objective, rows 1..d hold the constraints,
                // and row d + 1 is left at zero by this method. Column 0 of each row holds the
                // constant.
                for (i = 0; i < (d + 2); i++)
                    res[i] = new double[N + 1]; // The extra semicolumn vector needed for the internal computations

                // h is read after simplx returns, one entry per constraint row, as the 1-based
                // number of the variable held by that row. SowG has one slot per variable and is
                // only passed to simplx.
                int[] h = new int[d];
                int[] SowG = new int[N];

                //	Initializez a(0,0)
                res[0][0] = 0;
                // I don't need the simplex's mechanisms to determine the MIN values
                double ifg;
                // A minimum is found by maximizing the negated objective. ifg is +1 for MAXIMUM
                // and -1 for any other type, and it multiplies every objective coefficient in row
                // 0.
                ifg = (extremumType == ExtremumTypes.MAXIMUM) ? 1 : -1;

                //	Initializez prima linie = coeficientii functiei obiectiv
                int j;
                for (j = 0; j <= N - 1; j++)
                    res[0][j + 1] = ifg * f_coeffs[j];

                int k;
                int l;
                // Initializez celelalte linii cu coeficientii sistemelor liniare

                for (k = 0; k <= ni - 1; k++)
                    if (ineq_constraints[k][N] > 0)
                    {
                        // Inequalities with a positive constant go first into rows 1..a, copied
                        // unchanged, with the constant moved from index N to column 0.
                        a++;
                        res[a][0] = ineq_constraints[k][N];
                        for (l = 0; l <= N - 1; l++)
                            res[a][l + 1] = ineq_constraints[k][l];
                    }

                int m;
                int n;
                // Inequalities with a zero or negative constant follow in rows a+1..a+b, with the
                // whole row negated so column 0 is nonnegative. Example: with N = 2, the row [3,
                // 1, -6] becomes column 0 = 6 with coefficients -3 and -1.
                for (m = 0; m <= ni - 1; m++)
                    if (ineq_constraints[m][N] <= 0)
                    {
                        b++;
                        /*
                        * Practically, the following lines imply: multiplying the inequality by
                        * -1; thus, the inequality sign is changed.
                        */
                        res[a + b][0] = -ineq_constraints[m][N];
                        for (n = 0; n <= N - 1; n++)
                            res[a + b][n + 1] = -ineq_constraints[m][n];
                    }

                int o;
                double sgn;
                int p;
                for (o = 0; o <= ne - 1; o++)
                {
                    // Equality rows start at 1 + a + b, and sgn makes column 0 equal to the
                    // absolute value of the constant. For [1, 1, -5], sgn is 1, giving column 0 =
                    // 5 and coefficients -1, -1. For [1, 1, 5], sgn is -1, giving column 0 = 5 and
                    // coefficients 1, 1.
                    if (-eq_constraints[o][N] < 0)
                        sgn = -1;
                    else
                        sgn = 1;
                    res[1 + a + b + o][0] = -eq_constraints[o][N] * sgn;
                    for (p = 0; p <= N - 1; p++)
                        res[1 + a + b + o][p + 1] = -eq_constraints[o][p] * sgn;
                }

                // simplx works on res in place and reports an int outcome. The values -1 and 1
                // become exceptions below, and any other value is treated as an optimum.
                int q = simplx(res, d, N, a, b, c, SowG, h);

                //If no solution exists for the given sytems, throw an exception
                if (q == -1)
                    throw new LinearProgrammingException("No solution satisfies the given constraints");

                //If the function is unbounded, throw an exception
                if (q == 1)
                    throw new LinearProgrammingException("Unbounded function");

                double[] r = new double[N];
                bool s = false;
                // For each variable t, the first tableau row u + 1 whose h[u] equals t + 1
                // supplies the value from column 0, and a variable found in no row gets 0. The
                // flag s is reset after each hit, so it only carries the result of one search.
                // Example: with N = 2, h = [2, 0] and res[1][0] = 7, the result is [0, 7].
                for (int t = 0; t <= N - 1; t++)
                {
                    // Reconstructia r 1 - indices _ j
                    for (int u = 0; u <= (d - 1); u++)
                    {
                        if (h[u] == t + 1)
                        {
                            s = true;
                            r[t] = res[u + 1][0];
                            break;
                        }
                    }
                    if (!s)
                        r[t] = 0;
                    else s = false;
                }

                return r;
            }

            /*******************************************************************/
            //			THE MULTIVARIATE LINEAR PROGRAMMING SECTION				//
            //			*******************************************				//
            public virtual double[] multiLinearSimplex(double[] shifts, ExtremumTypes extremumType, double[] coefficients, double[][] inequalityConstraints, double[][] equalityConstraints)
            {
                /* The shifts represent the shifts in the constraints of the problem,
                * and are added.
                */

                //The real constraints
                double[] shiftSum = new double[inequalityConstraints.Length];
                {
                    // Adds to each row's constant the dot product of its first shifts.Length
                    // coefficients with shifts, solves, then subtracts shifts from the solution.
                    // shifts.Length must equal the variable count, because it also serves as the
                    // index of the constant. Example: shifts [1, 2] and row [3, 4, 10] give 3*1 +
                    // 4*2 = 11, so the constant becomes 21.
                    int i, j;
                    for (i = 0; i < inequalityConstraints.Length; i++)
                    {

                        j = 0;
                        while (j < shifts.Length)
                        {
                            shiftSum[i] = shiftSum[i] + shifts[j] * inequalityConstraints[i][j];
                            j++;
                        }
                    }
                }
                {
                    int i;
                    // The new constants are written into the caller's row arrays, so
                    // inequalityConstraints and equalityConstraints come back changed.
                    for (i = 0; i < inequalityConstraints.Length; i++)
                        inequalityConstraints[i][shifts.Length] = inequalityConstraints[i][shifts.Length] + shiftSum[i];
                }
                {
                    double[] shiftSum_ = new double[equalityConstraints.Length];
                    {
                        int i, j;
                        for (i = 0; i < equalityConstraints.Length; i++)
                        {

                            j = 0;
                            while (j < shifts.Length)
                            {
                                shiftSum_[i] = shiftSum_[i] + shifts[j] * equalityConstraints[i][j];
                                j++;
                            }
                        }
                    }
                    {
                        int i;
                        for (i = 0; i < equalityConstraints.Length; i++)
                            equalityConstraints[i][shifts.Length] = equalityConstraints[i][shifts.Length] + shiftSum_[i];
                    }
                }

                double[] result = new double[shifts.Length];
                // An infeasible or unbounded problem throws here, after the caller's rows have
                // already been changed.
                result = multiLinearSimplex(extremumType, coefficients, inequalityConstraints, equalityConstraints);

                double[] retVal = new double[shifts.Length];
                for (int i = 0; i < shifts.Length; i++)
                    retVal[i] = result[i] - shifts[i];

                return retVal;
            }

            /// <summary>
            /// This is a helper function that evaluates a multivariate function given the variables values and the function cosntraints.
            /// <code>
            /// f(x1, x2, x3) = c1*x1 + c2*x2 + c3*x3;
            /// </code>
            /// is a function where c1, c2 and c3 are the coefficients and xi is the i'th variable.
            /// The coefficients is thus the parameter of the functionValue, and the variables values x1, x2 and x3 are the coordinateValues.
            /// The function returns the value f(x1, x2, x3).
            /// Usually the functionValue is used in conjunction with the result of the {@link LinearProgramming#multiLinearSimplex multiLinearSimplex} function.
            /// <code><p>
            /// For instance the given constraints are:
            /// <ul>
            /// <li> c1*x1 + c2*x2 + c3*x3 >= 0</li>
            /// <li> c2*x1 + c2*x2 + c3*x3 <= 10</li>
            /// </ul>
            /// </code>
            /// In this case the multiLinearSimplex will return the xi desired for the maximum/minimum c1*x1 + c2*x2 + c3*x3.
            /// By calling functionValue with the coefficients and cconsts arrays as parameters and the multiLinearSimplex return value as the xi's value the function will return the maximum/minimum sought.
            /// </summary>
            /// <param name="coefficients">are the weights (coefficients) of the variables</param>
            /// <param name="coordinateValues">the actual coordinates for which to evaluate the function</param>
            /// <returns>the functionValue of the function with the coefficients at the given point</returns>
            public double functionValue(double[] coefficients, double[] coordinateValues)
            {
                int N = 0;
                int M = 0;
                if (coefficients != null) N = coefficients.Length;
                if (coordinateValues != null) M = coordinateValues.Length;
                // A null coefficients array counts as length 0 and is rejected here. A null
                // coordinate array has length 0 and fails the next check.
                if (N == 0) throw new ArgumentException("The number of coefficients must be at least 1");
                if (M != N) throw new ArgumentException("The number of coordinates must match the number of coefficients");
                // Sums coefficients[i] * coordinateValues[i] from the last index down. Example:
                // [2, 3] and [1, 4] give 2 + 12 = 14.
                double s = 0;
                while (--N >= 0) s += coefficients[N] * coordinateValues[N];
                return s;
            }

            /// <summary>
            /// Generates the optimal values of the problem while the selected coefficients are shifted over an interval.
            /// </summary>
            /// <param name="extremumType">is the optimization type.</param>
            /// <param name="coefficients">the problems' optimization coefficients.</param>
            /// <param name="inequalityConstraints">the problems' inequality constraints.</param>
            /// <param name="equalityConstraints">the problems' equality constraints.</param>
            /// <param name="height">how many rows will there be</param>
            /// <param name="width">how many columns will there be</param>
            /// <param name="middleIndex1">This can be thought of as the sensitivity matrix cell where one finds the actual optimization values</param>
            /// <param name="middleIndex2">This second index passes the idea further to the second "width" parameter</param>
            /// <param name="variableIndex1">This is the index of the variable which is shifted along the rows</param>
            /// <param name="variableIndex2">This is the index of the variable which is shifted along the columns</param>
            /// <param name="percentShift1">The rows' shift will be defined as percentShift1 * |coefficients[variableIndex1]|</param>
            /// <param name="percentShift2">The columns' shift will be defined as percentShift2 * |coefficients[variableIndex2]|</param>
            /// <returns>
            /// A bidimensional array where:
            /// <ul>
            ///<li>M[j][i] equals multiLinearSimplex(extremunmType, c, inequalityConstraints, equalityConstraints) * c<sup>\<T\></sup> where c is the initial "coefficients" array with its [variableIndex1] coordinate incremented (j - middleIndex1) * shiftOfFirst and [variableIndex2] incremented (i - middleIndex2) * shiftOfSecond. </li>
            /// </ul>
            /// </returns>
            public virtual double[][] sensitivityGrid(ExtremumTypes extremumType, double[] coefficients, double[][] inequalityConstraints, double[][] equalityConstraints, int height, int width, int middleIndex1, int middleIndex2, int variableIndex1, int variableIndex2, double percentShift1, double percentShift2)
            {
                double[][] RETVAL = new double[height][];
                int j;
                for (j = 0; j < height; j++)
                    RETVAL[j] = new double[width];

                int noVar;
                noVar = 0;
                if (coefficients != null)
                    noVar = coefficients.Length;

                // Step sizes are fractions of the absolute starting coefficient:
                // coefficients[variableIndex1] = -10 and percentShift1 = 0.1 give Shift1 = 1. A
                // zero starting coefficient gives a zero step, so that axis does not vary.
                double Shift1 = (percentShift1) * System.Math.Abs(coefficients[variableIndex1]);
                double Shift2 = percentShift2 * System.Math.Abs(coefficients[variableIndex2]);

                double[] C = new double[noVar];
                // C is a working copy, so the caller's coefficients are not written. Only the two
                // selected entries are overwritten per cell, each time from the original values
                // rather than cumulatively.
                System.Array.Copy((Array)(coefficients), 0, (Array)(C), 0, noVar);

                for (j = 0; j < height; j++)
                {
                    // Row j moves the first coefficient by (j - middleIndex1) steps. Example: with
                    // height 5, middleIndex1 2, a starting value of 10 and Shift1 1, the rows use
                    // 8, 9, 10, 11 and 12.
                    C[variableIndex1] = coefficients[variableIndex1] + (j - middleIndex1) * Shift1;

                    int i;
                    for (i = 0; i < width; i++)
                    {

                        // Column i sets the second coefficient the same way. If variableIndex2
                        // equals variableIndex1, this write replaces the row value, so the cell
                        // depends only on i.
                        C[variableIndex2] = (coefficients[variableIndex2] + (i - middleIndex2) * Shift2);

                        double[] X;
                        // One full simplex solve runs per cell, height * width in all. An
                        // infeasible or unbounded cell throws, and no grid is returned.
                        X = multiLinearSimplex(extremumType, C, inequalityConstraints, equalityConstraints);

                        double sum = 0;
                        int k;
                        // The cell holds the optimum evaluated with the shifted coefficients C,
                        // not with the original ones.
                        for (k = 0; k < noVar; k++)
                            sum += C[k] * X[k];
                        RETVAL[j][i] = sum;
                    }
                }

                return RETVAL;
            }

            /// <summary>
            /// Returns, for each inequality, the slack of the given solution; see solutionSlack.
            /// </summary>
            public virtual double[] multiLinearSimplexBoundarySensitivity(double[][] inequalities, double[] multiSimplexSolution)
            {
                return solutionSlack(inequalities, multiSimplexSolution);
            }

            /// <summary>
            /// For each inequality row, returns max(0, coefficients · solution + constant), where
            /// the constant is taken from the index just past the solution's length. Example: row
            /// [1, 2, -10] and solution [2, 3] give 2 + 6 - 10 = -2, reported as 0.
            /// </summary>
            public virtual double[] solutionSlack(double[][] inequalities, double[] multiSimplexSolution)
            {
                int noIneq = 0;
                int noMultiSimplexSolution = 0;

                // A null inequalities array yields an empty result, and a null row yields 0.
                if (inequalities != null)
                    noIneq = inequalities.Length;
                if (multiSimplexSolution != null)
                    noMultiSimplexSolution = multiSimplexSolution.Length;

                double[] difFromOutput = new double[noIneq];

                int i;
                for (i = 0; i < noIneq; i++)
                {
                    double[] rIneq;
                    rIneq = inequalities[i];

                    int noOfVar;
                    noOfVar = 0;

                    if (rIneq != null)
                        noOfVar = rIneq.Length;

                    double sum;
                    sum = 0;

                    // Only rows long enough to hold a constant after the solution's entries get
                    // that constant added.
                    if (noOfVar >= noMultiSimplexSolution + 1)
                    {
                        int j;
                        for (j = 0; j < noMultiSimplexSolution; j++)
                            sum += rIneq[j] * multiSimplexSolution[j];

                        sum += rIneq[noMultiSimplexSolution];
                    }
                    else
                    {
                        //Residuous ineqs
                        int j;
                        // Shorter rows use as many solution entries as they have coefficients, and
                        // no constant is added.
                        for (j = 0; j < noOfVar; j++)
                            sum += rIneq[j] * multiSimplexSolution[j];
                    }

                    // Negative sums are clamped, so no entry is below 0.
                    sum = System.Math.Max(0.0, sum);

                    difFromOutput[i] = sum;
                }

                return difFromOutput;
            }

            public virtual double scenarioAnalysis(ExtremumTypes extremumType, double[] coefficients, double[][] inequalityConstraints, double[][] equalityConstraints, double[] perCoeff, double[] ineqShift, double[] equaShift)
            {
                /*
                * Aceasta functie returneaza suma dintre produsele neasteptate ale optimului
                * si coeficientilor functiei obiectiv, dupa intoducerea modificarilor in sensibilitate
                */
                double[] Res;
                // Each entry of the scenario result is weighted by the original, unshifted
                // objective coefficients. The result must therefore have at least
                // coefficients.Length entries.
                Res = scenarioAnalysisCor(extremumType, coefficients, inequalityConstraints, equalityConstraints, perCoeff, ineqShift, equaShift);

                double s = 0;
                int i;
                for (i = 0; i < coefficients.Length; i++)
                    s += Res[i] * coefficients[i];

                return s;
            }
            
            /// <summary>
            /// Builds the dual objective with one dual variable per inequality and two per
            /// equality. Each coefficient is a row constant, read at index equal to the variable
            /// count, with the sign flipped for inequalities and for the first of each equality
            /// pair. Example: with 2 variables, inequality [1, 2, 4] and equality [1, 1, -5] give
            /// [-4, 5, -5].
            /// </summary>
            public virtual double[] dualCoeff(double[] coefficients, double[][] inequalities, double[][] equalities)
            {
                int variables = 0;
                int numberOfInequalities = 0;
                int numberOfEqualities = 0;

                if(coefficients!=null)
                    variables = coefficients.Length;
                if(inequalities!=null)
                    numberOfInequalities = inequalities.Length;
                if(equalities!=null)
                    numberOfEqualities = equalities.Length;

                // Only null or empty coefficients are rejected here. Rows shorter than variables +
                // 1 fail when indexed.
                if(variables == 0)
                    throw new LinearProgrammingException("The object function coefficients array is empty. Please provide a non-empty coefficients array.");

                int dualVariables = numberOfInequalities + 2 * numberOfEqualities;
                double[] dualCoeffs = new double[dualVariables];

                for(int i=0; i<numberOfInequalities;i++)
                    dualCoeffs[i]=-inequalities[i][variables];

                // Each equality is split into two opposite-signed dual variables at ni + 2i and ni
                // + 2i + 1, and dualSolve recombines them.
                for(int i=0; i<numberOfEqualities; i++)
                {
                    dualCoeffs[numberOfInequalities+2*i]=-equalities[i][variables];
                    dualCoeffs[numberOfInequalities+2*i+1]=equalities[i][variables];
                }

                return dualCoeffs;
            }

            /// <summary>
            /// Builds one dual inequality row per variable marked positive. Row k is column j of
            /// the primal constraints, negated for inequalities and for the first of each equality
            /// pair. The last slot holds -coefficients[j] as the constant. This layout,
            /// dualVariables coefficients followed by the constant, is the row format
            /// multiLinearSimplex reads.
            /// </summary>
            public virtual double[][] dualInequal(double[] coefficients, double[][] inequalities, double[][] equalities, bool[] positivity)
            {
                int variables = 0;
                int numberOfInequalities = 0;
                int numberOfEqualities = 0;
                bool defaultPositivityUsed = false;

                if(coefficients!=null)
                    variables=coefficients.Length;
                if(inequalities!=null)
                    numberOfInequalities = inequalities.Length;
                if(equalities!=null)
                    numberOfEqualities = equalities.Length;

                if(variables == 0)
                    throw new LinearProgrammingException("The object function coefficients array is empty. Please provide a non-empty coefficients array.");
                // A null or empty positivity array marks every variable positive. A shorter
                // non-empty array is rejected, and entries beyond the variable count are ignored.
                if(positivity == null || positivity.Length == 0)
                    defaultPositivityUsed = true;
                else if(positivity.Length < variables)
                    throw new LinearProgrammingException("Insufficient positivity elements. You must provide positivity elements for every variable. A null or empty positivity array implies all variables satisfy primary constraints.");

                int dualVariables = numberOfInequalities + 2 * numberOfEqualities;
                int numberOfPositiveVariables=0;
                if(defaultPositivityUsed)
                    numberOfPositiveVariables = variables;
                else
                    for(int i=0;i<variables;i++)
                        if(positivity[i]) numberOfPositiveVariables++;

                // Each row has dualVariables + 1 entries, the last one holding the constant.
                double[][] dualInequalities = new double[numberOfPositiveVariables][];
                for(int i=0; i<numberOfPositiveVariables; i++)
                    dualInequalities[i]=new double[dualVariables+1];


                // k advances only on written rows, so the rows stay packed in variable order with
                // no gaps. Example: positivity [true, false, true] fills rows 0 and 1 from
                // variables 0 and 2.
                for(int j=0,k=0;j<variables;j++)
                {
                    if(!defaultPositivityUsed && !positivity[j])
                        continue; //go to the next variable
                    
                    for(int i=0; i<numberOfInequalities; i++)
                        dualInequalities[k][i]=-inequalities[i][j];

                    for(int i=0;i<numberOfEqualities;i++)
                    {
                        dualInequalities[k][numberOfInequalities+2*i]=-equalities[i][j];
                        dualInequalities[k][numberOfInequalities+2*i+1]=equalities[i][j];
                    }

                    dualInequalities[k][dualVariables]=-coefficients[j];
                    k++;
                }

                return dualInequalities;
            }

            /// <summary>
            /// Mirrors dualInequal for the variables marked not positive, whose rows become dual
            /// equalities with the same layout.
            /// </summary>
            public virtual double[][] dualEqual(double[] coefficients, double[][] inequalities, double[][] equalities, bool[] positivity)
            {
                int variables = 0;
                int numberOfInequalities = 0;
                int numberOfEqualities = 0;
                bool defaultPositivityUsed = false;

                if(coefficients!=null)
                    variables=coefficients.Length;
                if(inequalities!=null)
                    numberOfInequalities = inequalities.Length;
                if(equalities!=null)
                    numberOfEqualities = equalities.Length;

                if(variables == 0)
                    throw new LinearProgrammingException("The object function coefficients array is empty. Please provide a non-empty coefficients array.");
                if(positivity == null || positivity.Length == 0)
                    defaultPositivityUsed = true;
                else if(positivity.Length < variables)
                    throw new LinearProgrammingException("Insufficient positivity elements. You must provide positivity elements for every variable. A null or empty positivity array implies all variables satisfy primary constraints.");

                int dualVariables = numberOfInequalities + 2 * numberOfEqualities;
                int numberOfNotPositiveVariables=0;
                // With default positivity no variable is marked not positive, so the result is an
                // empty array rather than null.
                if(defaultPositivityUsed)
                    numberOfNotPositiveVariables = 0;
                else
                    for(int i=0;i<variables;i++)
                        if(!positivity[i]) numberOfNotPositiveVariables++;

                double[][] dualInequalities = new double[numberOfNotPositiveVariables][];
                for(int i=0; i<numberOfNotPositiveVariables; i++)
                    dualInequalities[i]=new double[dualVariables+1];


                for(int j=0,k=0;j<variables;j++)
                {
                    // Skips positive variables, and every variable when positivity is defaulted.
                    if(defaultPositivityUsed || positivity[j])
                        continue; //go to the next variable
                    
                    for(int i=0; i<numberOfInequalities; i++)
                        dualInequalities[k][i]=-inequalities[i][j];

                    for(int i=0;i<numberOfEqualities;i++)
                    {
                        dualInequalities[k][numberOfInequalities+2*i]=-equalities[i][j];
                        dualInequalities[k][numberOfInequalities+2*i+1]=equalities[i][j];
                    }

                    dualInequalities[k][dualVariables]=-coefficients[j];
                    k++;
                }

                return dualInequalities;
            }

            public virtual double[] dualSolve(double[] coefficients, double[][] inequalities, double[][] equalities, bool[] positivity)
            {
                double[] d_coefficients = dualCoeff(coefficients, inequalities, equalities);
                double[][] d_inequalities = dualInequal(coefficients, inequalities, equalities, positivity);
                double[][] d_equalities = dualEqual(coefficients, inequalities, equalities, positivity);

                // The dual is always maximized, whatever the primal's extremum type. An infeasible
                // or unbounded dual throws from this call.
                double[] dualSol = multiLinearSimplex(ExtremumTypes.MAXIMUM, d_coefficients, d_inequalities, d_equalities);

                int rv = dualSol.Length;
                int numberOfEqualities = 0;

                if(equalities!=null)
                    numberOfEqualities = equalities.Length;

                if(numberOfEqualities > 0)
                {
                    // inequalitiesPart equals the inequality count, because the dual solution has
                    // one entry per dual variable. Each equality's pair is folded into one signed
                    // value: a positive first entry is kept, otherwise the second entry is
                    // negated. Example: pairs (2, 0) and (0, 3) give 2 and -3.
                    int inequalitiesPart = rv - 2 * numberOfEqualities;
                    double[] realDualSol = new double[inequalitiesPart+numberOfEqualities];
                    Array.Copy(dualSol, 0, realDualSol, 0, inequalitiesPart);
                    for(int i=0;i<numberOfEqualities;i++)
                    {
                        double dual = dualSol[inequalitiesPart + 2 * i];
                        if(dual > 0)
                            realDualSol[inequalitiesPart + i]=dual;
                        else
                            realDualSol[inequalitiesPart + i]=-dualSol[inequalitiesPart + 2 * i + 1];
                    }

                    dualSol = realDualSol;
                }

                return dualSol;
            }

            /// <summary>
            /// Returns the dot product of the dual values with shifts of the constraint constants.
            /// boundaryShifts must be at least as long as dualSolution. Example: [2, 0.5] and [1,
            /// 4] give 2 + 2 = 4.
            /// </summary>
            public virtual double dualSensitivity(double[] dualSolution, double[] boundaryShifts)
            {
                double sum = 0;
                for (int i = 0; i < dualSolution.Length; i++)
                    sum += boundaryShifts[i] * dualSolution[i];

                return sum;
            }

            /// <summary>
            /// Scans row mm over the nll column indices in ll and returns the winning column in kp
            /// and its value in bmax. With iabf 0 it picks the largest value, otherwise the largest
            /// absolute value, and ties keep the earliest index because the test is strict.
            /// Example: values -5 and 3 give 3 for iabf 0 and -5 for iabf 1, since bmax keeps its
            /// sign. With nll &lt;= 0, bmax is 0 and kp stays 0, so kp alone does not signal a
            /// result.
            /// </summary>
            private Simp1Params simp1(double[][] a, int mm, int[] ll, int nll, int iabf)
            {
                //Determines the maximum Math.abs or minimum of Math.abs (depending on iabf) of all the elements
                //a(mm,ll[0]), a(mm,ll[1]), ..., a(mm,ll[nll-1]).
                int k;
                double test;
                Simp1Params returnedVals = new Simp1Params();

                if (nll <= 0) returnedVals.bmax = 0.0;
                else
                {
                    returnedVals.kp = ll[0];
                    returnedVals.bmax = a[mm][returnedVals.kp];
                    for (k = 1; k < nll; k++)
                    {
                        if (iabf == 0)
                            test = a[mm][ll[k]] - returnedVals.bmax;
                        else
                            test = System.Math.Abs(a[mm][ll[k]]) - System.Math.Abs(returnedVals.bmax);

                        if (test > 0.0)
                        {
                            returnedVals.bmax = a[mm][ll[k]];
                            returnedVals.kp = ll[k];
                        }
                    }
                }
                return returnedVals;
            }
            
            /// <summary>
            /// Returns the pivot row for column kp by the minimum-ratio test over rows 1..m. It
            /// returns 0 when no row has a[ii][kp] below -eps, and row 0 is never a candidate.
            /// </summary>
            private int simp2(double[][] a, int m, int n, int kp)
            {
                // Locates a pivoting element, taking degeneracy into account. 
                int ii, k;
                int iret;
                double qp = 0, q0 = 0, q, q1;
                // Entries above -1e-6 are not taken as pivot candidates, which keeps near-zero
                // divisors out of the ratios.
                double eps = 1e-6;

                iret = 0;
                for (ii = 1; ii <= m; ii++)
                    if (a[ii][kp] < -eps) break;

                if (ii > m) return iret;
                else
                {
                    // With a nonnegative column 0 and a negative pivot entry, the ratio -a[ii][0]
                    // / a[ii][kp] is nonnegative. Example: rows (4, -2) and (3, -1) give 2 and 3,
                    // so the first row wins.
                    q1 = -a[ii][0] / a[ii][kp];
                    iret = ii;

                    for (ii = iret + 1; ii <= m; ii++)
                        if (a[ii][kp] < -eps)
                        {
                            q = -a[ii][0] / a[ii][kp];
                            if (q < q1)
                            {
                                iret = ii;
                                q1 = q;
                            }
                            else if (q == q1)
                            {
                                // Exact ties in the ratio are broken column by column. The first k
                                // where the two rows' ratios -a[row][k] / a[row][kp] differ
                                // decides, and the smaller one wins. If no column differs, the
                                // earlier row is kept.
                                for (k = 1; k <= n; k++)
                                {
                                    qp = -a[iret][k] / a[iret][kp];
                                    q0 = -a[ii][k] / a[ii][kp];

                                    if (q0 != qp)
                                        break;
                                }

                                if (q0 < qp) iret = ii;
                            }
                        }

                    return iret;
                }
            }
            
            /// <summary>
            /// Result pair from simp1: kp is the chosen column index and bmax the value found in
            /// row mm at that column.
            /// </summary>
            class Simp1Params
            {
                internal int kp;
                internal double bmax;
            }
        }  
    }
}
