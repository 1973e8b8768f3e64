using System.Diagnostics.CodeAnalysis;
using System;
using System.Windows.Forms;
using C1.Util.Win;
using C1.Framework;

namespace C1.Win.BrataRel
{
	partial class BrataRel
	{
		/// <summary>Suspends painting and layout logic of the control until the <see cref="EndUpdate"/> method is called.</summary>
		public void BeginUpdate()
		{
			// Only the outermost call stops redraw. Nested calls just count.
			++_beginUpdate;
			if (_beginUpdate == 1)
			{
				if (IsHandleCreated)
					Win32.SendMessage(Handle, Win32.WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
			}
		}

		/// <summary>Resumes painting and layout logic of the control after it has been suspended by a call to the <see cref="BeginUpdate"/> method.</summary>
		public void EndUpdate()
		{
			// Extra calls beyond the matching BeginUpdate are ignored, so the count never goes
			// negative.
			if (_beginUpdate == 0)
				return;

			--_beginUpdate;
			if (_beginUpdate == 0)
			{
				if (IsHandleCreated)
				{
					Win32.SendMessage(Handle, Win32.WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
					Invalidate(true);
				}

				// Layout is refreshed even without a handle, once all updates are finished.
				RefreshLayout();
			}
		}

		/// <summary>Sets the data binding for all the InputComponent elements.</summary>
		public void SetDataBinding(object dataSource, string dataMember, bool populate)
		{
			// Null is treated as an empty member.
			if (dataMember == null)
				dataMember = string.Empty;

			// With populate, the binding is reset. Without it, the binding is only set.
			if (populate) _binding.ResetBinding(dataSource, dataMember);
			else _binding.SetBinding(dataSource, dataMember);
		}
	}
}
