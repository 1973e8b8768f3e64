namespace LorlaRel.CUDA
{
    /// <summary>
    /// CUDA driver enumeration CUdevice_attribute (the device property asked for by cuDeviceGetAttribute); the values are the driver's own numbers and are passed to it
    /// unchanged.
    /// </summary>
    internal enum CUdevice_attribute : int
    {
    }
}
