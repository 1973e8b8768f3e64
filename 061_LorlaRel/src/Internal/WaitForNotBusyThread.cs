/*
 * Background thread that polls a viewer every 10 ms until it is neither painting nor busy, then
 * calls Proc with Sender.
 */
#region Using directives

using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;
#endregion

#pragma warning disable 1591
namespace Internal {

    #region Internal Class WaitForNotBusyThread

    internal class WaitForNotBusyThread : TThread
    {
        internal DRAROVEL_WaitForNotBusyProc Proc ;
        internal DRAROVEL_Viewer Viewer ;
        internal Object Sender ;
        protected internal override void Execute()
        {
            // A positive counter means another waiter is already running for this viewer, so this
            // thread exits without calling Proc.
            if ( (Viewer.np61 ) > (0) )
            {
                return ;
            }

            Viewer.np61 = ( Viewer.np61 ) + (1) ;
            try
            {
                while ( ! Viewer.InPaint ? Viewer.IsBusy : true )
                {
                    LorlaRel.RTL.__Global.Sleep(10) ;
                }

                Proc( Sender ) ;
            }
            finally
            {
                // Decrementing in finally frees the viewer for later waiters even if Proc throws.
                Viewer.np61 = ( Viewer.np61 ) - (1) ;
            }
        }

        public WaitForNotBusyThread (bool createSuspended)
        : base (createSuspended)
        {
        }

    }

    #endregion WaitForNotBusyThread

}
#pragma warning restore 1591
