namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// Native OpenCL status (<c>cl_int</c>) as some imports return it: 0 is success, errors are
    /// negative.
    /// </summary>
    internal enum DRAROVEL_OpenCLCode : int
    {
        Success = 0
    }
}
