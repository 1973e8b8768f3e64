using System;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.View.Core;

namespace DALRINOR.Entity.View.WinForms
{
    public abstract class CALBase : ICAL
    {
        public SynchronizationContext SynchronizationContext
        {
            get
            {
                return SynchronizationContext.Current;
            }
        }

        public void BeginInvokeOnMainThread(Action action)
        {
            // Send runs the action synchronously on the caller's current context and blocks until
            // it returns. Current is null on threads that have no context.
            SynchronizationContext.Current.Send(nul => action(), null);
        }

        public void BeginInvokeOnMainThread<TParam>(Action<TParam> action, TParam iv)
        {
            // The argument travels as the object state and is cast back.
            SynchronizationContext.Current.Send(inv => action((TParam)inv), iv);
        }

        public void DoOnUIThread(Action action)
        {
            SynchronizationContext.Current.Send(nul => action(), null);
        }

        public void DoOnUIThread<TParam>(Action<TParam> action, TParam iv)
        {
            SynchronizationContext.Current.Send(inv => action((TParam)inv), iv);
        }

        /// <summary>
        /// Blocks until the wait dialog closes; the wait cursor shows meanwhile.
        /// </summary>
        public virtual void ShowLongProcessRunner(Action action, string message)
        {
            using (var process = new LongProcessRunnerForm(action.Invoke, message))
            {
                Cursor.Current = Cursors.WaitCursor;

                process.ShowDialog(PlatformUtils.CurrentForm);
                
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
