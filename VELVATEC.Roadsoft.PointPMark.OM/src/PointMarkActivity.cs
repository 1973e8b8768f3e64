namespace VELVATEC.Roadsoft.PointPMark.OM
{
    /// <summary>
    /// The edit cycle of a point marking activity record (maintenance, work order) bound to the activity
    /// grid, as the guardrail module's records have it: the grid writes straight into the record, and
    /// EndEdit saves it through the module's data access layer.
    /// </summary>
    public abstract class PointMarkActivity : PointMarkModelBase
    {
        /// <summary>Starts an edit; no caller cancels one, so there is nothing to keep.</summary>
        public void BeginEdit()
        {
        }

        public void EndEdit()
        {
            Save();
        }

        protected abstract void Save();
    }
}
