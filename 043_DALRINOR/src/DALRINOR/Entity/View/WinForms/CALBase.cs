/*
 * Captures the synchronization context of the creating thread and marshals actions onto it. The
 * BeginInvoke methods queue an action without waiting, and the DoOnUIThread methods wait for it to
 * finish. The generic overloads pass their argument as the state object and cast it back.
 * ShowLongProcessRunner runs an action under a modal progress form.
 */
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
        // Context of the thread that created this instance (the main UI thread).
        private readonly SynchronizationContext _mainContext = SynchronizationContext.Current;

        /// <summary>
        /// Returns the calling thread's current context, which can differ from the one captured for
        /// the invoke methods.
        /// </summary>
        public SynchronizationContext SynchronizationContext
        {
            get
            {
                return SynchronizationContext.Current;
            }
        }

        public void BeginInvokeOnMainThread(Action action)
        {
            // Post queues the action on the main thread's context and returns without waiting.
            _mainContext.Post(nul => action(), null);
        }

        public void BeginInvokeOnMainThread<TParam>(Action<TParam> action, TParam iv)
        {
            // The argument travels as the Post state object and is cast back to TParam inside the
            // callback.
            _mainContext.Post(inv => action((TParam)inv), iv);
        }

        public void DoOnUIThread(Action action)
        {
            // Send blocks the caller until the action has run on the main context.
            _mainContext.Send(nul => action(), null);
        }

        public void DoOnUIThread<TParam>(Action<TParam> action, TParam iv)
        {
            _mainContext.Send(inv => action((TParam)inv), iv);
        }

        public virtual void ShowLongProcessRunner(Action action, string message)
        {
            // The form is disposed by the using block after the modal dialog closes.
            using (var process = new LongProcessRunnerForm(action.Invoke, message))
            {
                Cursor.Current = Cursors.WaitCursor;

                process.ShowDialog(PlatformUtils.CurrentForm);
                
                // This line runs only after ShowDialog returns, so the wait cursor covers the
                // whole dialog.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
