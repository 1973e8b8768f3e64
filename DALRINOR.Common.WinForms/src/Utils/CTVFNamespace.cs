namespace DALRINOR.Common.Utils.CTVF.DataTable
{
    /// <summary>
    /// The namespace of the data-table helpers that the traffic count segment map imports as CTVF; none of its members is called yet.
    /// </summary>
    public static class CTVFDataTableNamespace
    {
    }
}
