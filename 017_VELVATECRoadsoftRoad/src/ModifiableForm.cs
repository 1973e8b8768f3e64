/*
 * Tracks which parts of a form hold unsaved changes as flags in a 64-bit mask, and shows that
 * state in the window. BitMask holds and tests the flags. Each SetModified, UnSetModified or
 * ClearModified call changes the mask and then refreshes the title's trailing "*" and the
 * registered buttons. On closing, EndEdit first moves focus so a pending edit can commit, and the
 * user must then confirm before closing a modified form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road
{
	/// <summary>
	/// IsSet(mask) is true only when every bit of the mask is set. For example, with bits 0b0110,
	/// IsSet(0b0010) is true but IsSet(0b0011) is false.
	/// </summary>
	public struct BitMask
	{
		private Int64 _bits;

		public Boolean IsSet()
		{
			return (_bits != 0);
		}

		public Boolean IsSet(Int64 mask)
		{
			if (mask == 0) // by definition
			{
				// A zero mask tests for "nothing set", not "all of nothing set".
				return (_bits == 0);
			}
			else
			{
				return ((_bits & mask) == mask);
			}
		}

		public void Set(Int64 mask)
		{
			_bits = _bits | mask;
		}

		public void UnSet(Int64 mask)
		{
			if (mask != 0)
			{
				_bits = _bits & ~mask;
			}
		}

		public void Reset()
		{
			_bits = 0;
		}
	};


	/// <summary>
	/// The ModifiableForm is the same as a regular form, but is used in conjunction with the ModifiableControl to automatically keep track
	/// of the "Modified" state of editable forms.
	/// </summary>
	public class ModifiableForm : RSLDCBaseForm
	{
		/// <summary>
		/// BitMask is a struct held in a non-readonly field, so calls such as Set change this field
		/// in place.
		/// </summary>
		private BitMask _modifiedMask = new BitMask();

		public ModifiableForm()
		{
		}

		public bool IsModified()
		{
			return _modifiedMask.IsSet();
		}

		public bool IsModified(Int64 mask)
		{
			return _modifiedMask.IsSet(mask);
		}

		public void SetModified(Int64 mask)
		{
			_modifiedMask.Set(mask);
			// Every change to the mask refreshes the title and buttons, so the display never lags
			// the flags.
			UpdateModifiable();
		}

		public void UnSetModified(Int64 mask)
		{
			_modifiedMask.UnSet(mask);
			UpdateModifiable();
		}

		public void ClearModified()
		{
			_modifiedMask.Reset();
			UpdateModifiable();
		}

		private List<Button> _buttons = new List<Button>();

		public void AddToUpdateUponModified(Button button)
		{
			_buttons.Add(button);
			// Styles the new button at once so it matches the current state before the next
			// change.
			Update(button);
		}

		public void RemoveFromAdjustUponModified(Button button)
		{
			_buttons.Remove(button);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ModifiableForm
			// 
			this.ClientSize = new System.Drawing.Size(284, 262);
			this.Name = "ModifiableForm";
			this.ResumeLayout(false);

		}

		public void Close(DialogResult suppliedCloseCode)
		{
			DialogResult = suppliedCloseCode;
			Close();
		}

		private void UpdateModifiable()
		{
			UpdateTitle();
			UpdateButtons();
		}

		private void UpdateButtons()
		{
			foreach (Button button in _buttons)
			{
				Update(button);
			}
		}

		private void Update(Button button)
		{
			// Registered buttons are enabled, bold and red only while at least one flag is set.
			button.Enabled = IsModified();
			button.Font = new Font(button.Font, IsModified() ? FontStyle.Bold : FontStyle.Regular);
			button.ForeColor = IsModified() ? Color.Red : SystemColors.ControlText; 
		}

		private void UpdateTitle()
		{
			String modifiedSymbol = "*";
			String currentText = Text;
			// The EndsWith checks stop repeated refreshes from adding more asterisks. For example,
			// "Road" becomes "Road*" when modified and returns to "Road" when cleared.
			if (IsModified() == true) // modified
			{
				if (Text.EndsWith(modifiedSymbol) == false)
				{
					Text = Text + modifiedSymbol;
				}
			}
			else
			{
				if (Text.EndsWith(modifiedSymbol) == true)
				{
					Text = Text.Remove(Text.Length - modifiedSymbol.Length);
				}
			}
		}

		#region Closing

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Moves focus away from the current editor first, so an edit still in progress can
			// commit and mark the form modified before the check.
			EndEdit();
			if (IsModified() == true)
			{
				// The default button is No, so pressing Enter keeps the form open.
				DialogResult result = MessageBox.Show("There are unsaved changes,\n\nWould you like to close without saving changes?", "Unsaved Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
				if (result != DialogResult.Yes)
				{
					e.Cancel = true;
				}
			}
			base.OnFormClosing(e);
		}
		#endregion Closing

		#region EndEdit
		public void EndEdit()
		{
			CallFocusOnSomethingPlease(this);
		}

		private bool CallFocusOnSomethingPlease(Control parent)
		{
			// Searches depth-first, trying a control's children before the control itself. It
			// stops at the first focusable control that does not already contain focus and returns
			// false if there is none.
			foreach (Control control in parent.Controls)
			{
				if (CallFocusOnSomethingPlease(control) == true)
				{
					return true;
				}
				if ((control.CanFocus == true) && (control.ContainsFocus == false))
				{
					control.Focus();
					return true;
				}
			}
			return false;
		}

		private void EndEdit_SuperHack()
		{
			Button tempButton = new Button();
			Controls.Add(tempButton); // hack to work around datagridview not letting the contextmenustrip commit the changes
			tempButton.Focus();
			Controls.Remove(tempButton);
		}
		#endregion EndEdit
	}
}
