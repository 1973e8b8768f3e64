namespace DALRINOR.TasksUI
{
    /// <summary>
    /// The namespace of the task dialogs that the crash module's report engine (032) imports; none of its members is called yet.
    /// </summary>
    public static class TasksUINamespace
    {
    }
}
