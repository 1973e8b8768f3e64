namespace DALRINOR.Common.Utils.PCL
{
    /// <summary>
    /// IDs of the rows of a model's property grid that stand for no property of the model (the
    /// Sign module's categories use None). No file shows the value: chosen.
    /// </summary>
    public enum OMEntityPropertyIDs
    {
        None = 0
    }
}
