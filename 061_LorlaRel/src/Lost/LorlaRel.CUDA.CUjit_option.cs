namespace LorlaRel.CUDA
{
    /// <summary>
    /// CUDA driver enumeration CUjit_option (an option key of cuModuleLoadDataEx); the values are the driver's own numbers and are passed to it
    /// unchanged.
    /// </summary>
    internal enum CUjit_option : int
    {
    }
}
