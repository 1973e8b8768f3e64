/*
 * Holds sixteen doubles, allocated by the parameterless constructor; default(OpenCLMatrix) leaves
 * Values null.
 */
namespace Internal
{
  internal struct OpenCLMatrix
  {
    public OpenCLMatrix()
    {
      this.Values = new double[16];
    }

    public double[] Values;
  }
}
