/*
 * An event source that can be muted and later replay its latest state.
 */
namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public interface IEventSuppressor
    {
        bool IsSuppressed { get; set; }
        void ExecuteMostRecentEventState();
    }
}
