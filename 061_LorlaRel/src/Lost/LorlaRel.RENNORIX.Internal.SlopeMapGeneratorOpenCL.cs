// Stands in for the lost OpenCL slope map generator SlopeMapGeneratorOpenCL.
//
// DRAROVEL_SlopeMap.Generate picks it when the OpenCL engine is available and enabled. Its
// device code is not in the tree; OpenCL is a device, so the stand-in is plain: it computes
// the same slope map on the CPU (Internal.SlopeMapGeneratorCpu).
namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Slope map generator of the OpenCL engine. Plain stand-in: works as the CPU generator.
  /// </summary>
  internal class SlopeMapGeneratorOpenCL : global::Internal.SlopeMapGeneratorCpu
  {
  }
}
