/*
 * Declares a handler that receives a sender object, a DRAROVEL_ViewerWndHelperRun context and a
 * Boolean _final flag.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal delegate void ViewerHelperRunHandler  ( Object _sender,
                                  DRAROVEL_ViewerWndHelperRun _ctx,
                                  Boolean _final
                                );
}
