/*
 * Implementers must provide custom serialization through ISerializable, alongside a variable count
 * and evaluation at a vector.
 */
using System;
using System.Runtime.Serialization;

namespace PrireTec.Libraries.Math.Optimization.SensitivityAnalysis
{
    public interface SensitivityAnalysisFunction : ISerializable
    {
        int NVariables { get; }
        double GetValueAtVector(double[] x);
    }
}
