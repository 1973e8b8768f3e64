namespace DALRINOR.DalrinorDataUtils
{
    /// <summary>
    /// The namespace of the data utilities that the strategy PASER chart imports; none of its members is called yet.
    /// </summary>
    public static class DalrinorDataUtilsNamespace
    {
    }
}

namespace DALRINOR.DalrinorReport
{
    /// <summary>
    /// The namespace of the report utilities that the strategy PASER chart imports; none of its members is called yet.
    /// </summary>
    public static class DalrinorReportNamespace
    {
    }
}
