using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.GaldaTia.BaseGrid
{
	/// <summary>
	/// Borderless popup window that hosts the drop-down list of a grid cell below the cell.
	/// </summary>
	internal class DropDownForm : Form
	{
		private readonly Frame _owner;
		private Control _content;

		public DropDownForm(Frame owner)
		{
			_owner = owner;
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.Manual;
			ShowInTaskbar = false;
			ControlBox = false;
			KeyPreview = true;
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		/// <summary>
		/// Shows content at the screen point location; keepContent leaves a list that is already shown in place.
		/// </summary>
		public void ShowPopup(Control content, Form ownerForm, Point location, bool keepContent)
		{
			if (!(keepContent && Visible && _content == content))
			{
				Controls.Clear();
				_content = content;
				content.Location = Point.Empty;
				Controls.Add(content);
			}
			ClientSize = content.Size;
			Location = location;
			if (!Visible)
			{
				if (ownerForm != null)
					Show(ownerForm);
				else
					Show();
			}
		}

		/// <summary>
		/// Hides the popup; changeFocus gives the focus back to the grid.
		/// </summary>
		public void ClosePopup(Form ownerForm, bool layoutSuspended, bool changeFocus)
		{
			Hide();
			if (_content != null)
			{
				Controls.Remove(_content);
				_content = null;
			}
			if (changeFocus && !layoutSuspended && _owner.CanFocus)
				_owner.Focus();
		}

		/// <summary>
		/// Keys of the hosted list: Alt+Down or Alt+Up closes the list.
		/// </summary>
		public void DropKeyDown(KeyEventArgs e)
		{
			if (e.Alt && (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up))
			{
				ClosePopup(_owner.FindForm(), false, true);
				e.Handled = true;
			}
		}
	}
}
