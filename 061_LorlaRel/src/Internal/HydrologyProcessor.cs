/*
 * Base for the hydrology processors, holding the busy event manager they use for progress and
 * cancellation.
 */
namespace Internal {
  using LorlaRel.RTL;

  using LorlaRel.RENNORIX;

  internal class HydrologyProcessor {
    protected LorlaRel.RENNORIX.DRAROVEL_BusyEventManager busyManager;
    public HydrologyProcessor(LorlaRel.RENNORIX.DRAROVEL_BusyEventManager busyEventManager)
    : base ()
    {
      busyManager = busyEventManager;
    }
  }
}
