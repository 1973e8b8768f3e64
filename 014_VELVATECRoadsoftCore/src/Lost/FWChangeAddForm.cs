using System;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Asks for the title and description of a new framework change request and stores it (with the
    /// signed-in user as its contact); OK when it was stored.
    /// </summary>
    public class FWChangeAddForm : Form
    {
        private readonly FWChange _Change;
        private readonly TextBox _TitleTextBox = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox _DescriptionTextBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };
        private readonly TextBox _NotesTextBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };

        public FWChangeAddForm(FWChange change)
        {
            _Change = change ?? throw new ArgumentNullException("change");
            Text = "Framework Map Change Request";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(440, 320);

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 5, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 60F));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 40F));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.Controls.Add(new Label { Text = "Location:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(new Label { Text = LocationText(change), AutoSize = true, Anchor = AnchorStyles.Left }, 1, 0);
            layout.Controls.Add(new Label { Text = "Title:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(_TitleTextBox, 1, 1);
            layout.Controls.Add(new Label { Text = "Description:", AutoSize = true }, 0, 2);
            layout.Controls.Add(_DescriptionTextBox, 1, 2);
            layout.Controls.Add(new Label { Text = "Personal notes:", AutoSize = true }, 0, 3);
            layout.Controls.Add(_NotesTextBox, 1, 3);

            // The Save button has no DialogResult, so the form stays open when the title is empty
            // or storing fails. Save sets OK only once Insert succeeds.
            var ok = new Button { Text = "Save" };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => Save();
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            layout.Controls.Add(buttons, 0, 4);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);
            CancelButton = cancel;

            // Fields are prefilled from the change, so text it already carries is kept.
            _TitleTextBox.Text = change.Title;
            _DescriptionTextBox.Text = change.SubmissionDescription;
            _NotesTextBox.Text = change.PersonalNotes;
        }

        private static string LocationText(FWChange change)
        {
            // For example, latitude 42.5, longitude -84.1, PR 7 and road Main give "42.5, -84.1
            // (PR 7, Main)". Without a road name it gives "(PR 7)".
            string text = change.Latitude + ", " + change.Longitude;
            if (change.PRNo.HasValue)
                text += "  (PR " + change.PRNo + (string.IsNullOrEmpty(change.RoadName) ? string.Empty : ", " + change.RoadName) + ")";
            return text;
        }

        private void Save()
        {
            // A title of only blanks is rejected. The title is stored trimmed, while description
            // and notes are stored as typed.
            if (_TitleTextBox.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "Please enter a title for the change request.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            try
            {
                _Change.Title = _TitleTextBox.Text.Trim();
                _Change.SubmissionDescription = _DescriptionTextBox.Text;
                _Change.PersonalNotes = _NotesTextBox.Text;
                // The contact of a change is the user who makes it (the contact list falls back to dbo.UserInfo).
                _Change.ContactInfo = new FWChangeContactInfoDAL(CoreUtils.GlobalUserInfo.ConnectionInfo).Retrieve(CoreUtils.GlobalUserInfo.ID) ?? _Change.ContactInfo;
                // The fields are set on _Change before Insert. If Insert throws, the object keeps
                // the new text even though nothing was stored.
                new FWChangeDAL(CoreUtils.GlobalUserInfo.ConnectionInfo).Insert(_Change);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // The dialog stays open with DialogResult unchanged, so the user can retry or
                // cancel.
                CommonUtils.DisplayException(ex, this);
            }
        }
    }
}
