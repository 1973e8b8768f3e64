using System;
using System.Linq;

namespace DALRINOR.Common.WinForms
{
    public partial class LongProcessStatusForm
    {
        /// <summary>The steps listed as done so far, one a line (read from the worker thread too).</summary>
        public string StatusList
        {
            get
            {
                if (IsDisposed)
                {
                    return string.Empty;
                }

                if (InvokeRequired)
                {
                    return (string)Invoke(new Func<string>(() => StatusList));
                }

                return string.Join(Environment.NewLine, _CompletedList.Items.Cast<object>());
            }
        }
    }
}
