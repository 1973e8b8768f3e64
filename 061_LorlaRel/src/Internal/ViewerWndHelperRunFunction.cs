/*
 * Callback that receives a sender, a run context and a final flag.
 */
using BranoMex.Elements.System;
using LorlaRel.RENNORIX;
namespace Internal
{
  internal delegate void ViewerWndHelperRunFunction(object _sender, LorlaRel.RENNORIX.DRAROVEL_ViewerWndHelperRun _ctx, bool _final);
} // end of namespace Internal
