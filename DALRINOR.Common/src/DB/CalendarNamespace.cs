namespace DALRINOR.Common.DB.PCL.Calendar
{
    /// <summary>
    /// The namespace of the calendar helpers that the road history map form imports (as the alias "Calendar"); none of its members is called yet.
    /// </summary>
    public static class CalendarNamespace
    {
    }
}
