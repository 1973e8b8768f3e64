/*
 * Evaluates a caller-supplied multivariable function around a base point x0. EvaluateGrid shifts
 * two chosen variables by percentage steps and returns a height-by-width table of values.
 * ScenarioAnalysis shifts every variable by its own percentage and returns one value. The public
 * class forwards both calls to a private nested implementation, which casts the supplied object to
 * SensitivityAnalysisFunction and calls GetValueAtVector.
 */
using System;
	
namespace PrireTec.Libraries.Math.Optimization.SensitivityAnalysis
{

/// <summary>
/// With ClassInterfaceType.None, COM clients get no automatically generated class interface for
/// this type.
/// </summary>
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
public class SensitivityAnalysis
{
	class SensitivityAnalysisImplementation
	{
		public SensitivityAnalysisImplementation() {}
		
		private SensitivityAnalysisFunction retrieveDeliveryAsSensitivityAnalysisFunction(Object o)
		{
			return (SensitivityAnalysisFunction) o;
		}
		
		/// <summary>
		/// Row i sets variableIndex1 and column j sets variableIndex2, so
		/// function[middleIndex1][middleIndex2] holds f at x0 for those two variables. The same x
		/// array is reused for every call, with only the two selected entries overwritten.
		/// </summary>
		virtual public double[][] evaluateGrid(Object functionObject, int height, int width, int middleIndex1, int middleIndex2, int variableIndex1, int variableIndex2, double percentShift1, double percentShift2, double[] x0)
		{
			SensitivityAnalysisFunction f = retrieveDeliveryAsSensitivityAnalysisFunction(functionObject);
			double[][] function = new double[height][];
			for (int i = 0; i < height; i++)
				function[i] = new double[width];
			// Variables other than the two selected take their base values from x0.
			double[] x = new double[f.NVariables];
			// Extra entries in x0 beyond NVariables are ignored, and missing entries stay 0.
			Array.Copy(x0, x, System.Math.Min(x0.Length, x.Length));
			
			// The step is a percentage of the base value's magnitude, so a zero base value gives a
			// zero step and an unchanged value along that axis. Example: percentShift1 = 10 and
			// x0[variableIndex1] = 4 give delta1 = 0.4.
			double delta1 = percentShift1 * System.Math.Abs(x0[variableIndex1])/100.0;
			double delta2 = percentShift2 * System.Math.Abs(x0[variableIndex2])/100.0;
			
			try 
			{
				for (int i = 0; i <= height - 1; i++) 
				{
					// Continuing the example with height = 5 and middleIndex1 = 2, rows 0 to 4 use
					// 3.2, 3.6, 4.0, 4.4 and 4.8.
					x[variableIndex1] = x0[variableIndex1] + (i - middleIndex1) * delta1;
					for (int j = 0; j <= width - 1; j++) 
					{
						x[variableIndex2] = x0[variableIndex2] + (j - middleIndex2) * delta2;
						function[i][j] = f.GetValueAtVector(x);
					}
				}
			}
			catch (Exception) { throw; }

			return function;
		}
		
		/// <summary>
		/// percentageShifts and x0 must each have at least NVariables entries, because every
		/// variable is read from both.
		/// </summary>
		virtual public double scenarioAnalysis(Object functionObject, double[] percentageShifts, double[] x0)
		{
			SensitivityAnalysisFunction f = retrieveDeliveryAsSensitivityAnalysisFunction(functionObject);
			double[] x = new double[f.NVariables];
			
			double result = 0;
			try 
			{
				for (int i = 0; i < x.Length; i++)
					x[i] = (100 + percentageShifts[i]) * x0[i]/100.0;
				result = f.GetValueAtVector(x);
			}
			catch (System.Exception) { throw; }

			return result;
		}
	}
	
	/// <summary>
	/// Created once in the constructor, and every public call goes through it.
	/// </summary>
	private SensitivityAnalysisImplementation reference = null;
	
	public SensitivityAnalysis()
	{
		reference = new SensitivityAnalysisImplementation();
	}
	
	public double[][] EvaluateGrid(SensitivityAnalysisFunction instanceOfSensitivityAnalysisFunction, int noShiftsOfFirst, int noShiftsOfSecond, int middleIndexOfFirst, int middleIndexOfSecond, int firstSelectedIndex, int secondSelectedIndex, double percentageShiftOfFirst, double percentageShiftOfSecond, double[] initialParameters)
	{
		return reference.evaluateGrid(instanceOfSensitivityAnalysisFunction, noShiftsOfFirst, noShiftsOfSecond, middleIndexOfFirst, middleIndexOfSecond, firstSelectedIndex, secondSelectedIndex, percentageShiftOfFirst, percentageShiftOfSecond, initialParameters);
	}
	
	public double ScenarioAnalysis(SensitivityAnalysisFunction instanceOfSensitivityAnalysisFunction, double[] percentageShifts, double[] initialParameters)
	{
		return reference.scenarioAnalysis(instanceOfSensitivityAnalysisFunction, percentageShifts, initialParameters);
	}
}
}
