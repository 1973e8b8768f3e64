using System;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms.BindingLists;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// The framework change requests stored in the database (dbo.FWChange): their title, personal notes and
    /// description can be edited and saved, and requests deleted. (The viewer, user and release version the
    /// caller hands over served the submission of requests to the framework's keepers, which is lost.)
    /// </summary>
    public class FWChangeListForm : Form
    {
        private readonly DataGridView _Grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            AutoGenerateColumns = false,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            MultiSelect = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };
        private SortableBindingList<FWChange> _Changes;

        public FWChangeListForm(DRAROVEL_ViewerWnd viewer, int userID, string releaseVersion)
        {
            Text = "Framework Map Change Requests";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(760, 380);

            // AutoGenerateColumns is off, so only these columns show. Title, description and
            // personal notes are the only editable fields.
            AddColumn("Title", "Title", false);
            AddColumn("CreatedDate", "Created", true);
            AddColumn("FrameworkVersion", "Framework", true);
            AddColumn("PRNo", "PR", true);
            AddColumn("RoadName", "Road", true);
            AddColumn("SubmissionDescription", "Description", false);
            AddColumn("PersonalNotes", "Personal Notes", false);
            _Grid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "IsSubmitted", HeaderText = "Submitted", ReadOnly = true });

            var save = new Button { Text = "Save Changes", AutoSize = true };
            var delete = new Button { Text = "Delete", AutoSize = true };
            var close = new Button { Text = "Close", AutoSize = true };
            save.Click += (s, e) => SaveChanges();
            delete.Click += (s, e) => DeleteCurrent();
            close.Click += (s, e) => Close();
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.Add(close);
            buttons.Controls.Add(delete);
            buttons.Controls.Add(save);
            Controls.Add(_Grid);
            Controls.Add(buttons);
        }

        private void AddColumn(string property, string header, bool readOnly)
        {
            _Grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, ReadOnly = readOnly });
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                // Loaded on form load rather than in the constructor, so an error can be shown
                // with the form as owner.
                _Changes = new FWChangeDAL(CoreUtils.GlobalUserInfo.ConnectionInfo).RetrieveList();
                _Grid.DataSource = _Changes;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void SaveChanges()
        {
            try
            {
                // Commits the cell still being edited to its FWChange. Without this, the last
                // typed text is not saved.
                _Grid.EndEdit();
                var dal = new FWChangeDAL(CoreUtils.GlobalUserInfo.ConnectionInfo);
                // Every change is written, edited or not. The first failure stops the loop, and
                // the rows before it are already stored.
                foreach (FWChange change in _Changes)
                    dal.Update(change);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void DeleteCurrent()
        {
            try
            {
                FWChange change = _Grid.CurrentRow?.DataBoundItem as FWChange;
                if (change == null)
                    return;

                // The default button is No, so pressing Enter does not delete.
                if (MessageBox.Show(this, "Delete the change request '" + change.Title + "'?", Text, MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;

                new FWChangeDAL(CoreUtils.GlobalUserInfo.ConnectionInfo).Delete(change);
                // Removed from the grid only after the database delete succeeds.
                _Changes.Remove(change);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
    }
}
