/*
 * Shows the current interchange's details in an editable property grid and keeps them in step with
 * a shared InterchangeDataManager. The manager's PropertyChanged event swaps the displayed
 * details, and its QueryCancelChangeCurrentInterchange event lets the form ask the user to save,
 * revert or cancel before the current interchange changes. While details are shown they are held
 * in an open edit session: Save commits it with EndEdit, Revert drops it with CancelEdit, and each
 * then reopens one with BeginEdit. Print only raises an event that carries the ICN.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Interchange
{
    public partial class InterchangeDetailsForm : RSLDCBaseDockableForm
    {
        private InterchangeDataManager _InterchangeDataManager;
        private InterchangeDetails _CurrentInterchangeDetails;

        public InterchangeDetailsForm(InterchangeDataManager interchangeDataManager)
        {
            InitializeComponent();
            
            _PrintButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.printer;
            _SaveButton.Image = VELVATEC.Roadsoft.Interchange.Properties.Resources.bullet_disk;
            _RevertButton.Image = VELVATEC.Roadsoft.Interchange.Properties.Resources.bullet_delete;

            _InterchangeDataManager = interchangeDataManager;
            // PropertyChanged decides which details the grid shows, and the query event can veto a
            // change of current interchange.
            _InterchangeDataManager.PropertyChanged += _InterchangeDataManager_PropertyChanged;
            _InterchangeDataManager.QueryCancelChangeCurrentInterchange += _InterchangeDataManager_QueryCancelChangeCurrentInterchange;
        }


        private InterchangeDetails CurrentInterchangeDetails
        {
            [DebuggerStepThrough]
            get { return _CurrentInterchangeDetails; }
            set
            {
                // Assigning the same instance again does nothing, so its edit session and binding
                // are not restarted.
                if (_CurrentInterchangeDetails != value)
                {
                    // The grid and binding are detached from the outgoing details first, so the
                    // Save/Revert panel stops following that object's IsChanged flag.
                    if (_CurrentInterchangeDetails != null)
                    {
                        _InterchangeDetailsPropertyGrid.SelectedObject = null;
                        _SaveTableLayoutPanel.DataBindings.Clear();
                    }

                    _CurrentInterchangeDetails = value;

                    if (_CurrentInterchangeDetails != null)
                    {
                        // The edit session starts before the grid shows the object, so every edit
                        // made in the grid falls inside it.
                        _CurrentInterchangeDetails.BeginEdit();
                        _InterchangeDetailsPropertyGrid.SelectedObject = _CurrentInterchangeDetails;
                        // One-way binding: the panel holding Save and Revert is enabled only while
                        // IsChanged is true, and Never stops the panel from writing back. The
                        // designer starts the panel disabled, so with no details both buttons stay
                        // off.
                        _SaveTableLayoutPanel.DataBindings.Add("Enabled", _CurrentInterchangeDetails, "IsChanged", false, DataSourceUpdateMode.Never);
                    }
                }
            }
        }


        #region Events Raised

        public event PrintInterchangeRequestedEventHandler PrintInterchangeRequested;
        private void OnPrintInterchangeRequested(string ICN)
        {
            var handler = PrintInterchangeRequested;
            if (handler != null)
                handler(ICN);
        }

        #endregion


        #region Events Handled

        private void _InterchangeDataManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName.Equals("CurrentInterchange", StringComparison.OrdinalIgnoreCase))
                {
                    // The old details are cleared first, so that when the new interchange or its
                    // details are null the grid is left empty instead of showing the previous
                    // ones.
                    CurrentInterchangeDetails = null;

                    if (_InterchangeDataManager.CurrentInterchange == null)
                        return;
                    if (_InterchangeDataManager.CurrentInterchange.Details == null)
                        return;

                    CurrentInterchangeDetails = _InterchangeDataManager.CurrentInterchange.Details;
                    // The tab title changes only when details exist. For example, ICN "123" gives
                    // "ICN# 123".
                    TabText = "ICN# " + _InterchangeDataManager.CurrentInterchange.ICN;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }


        private void _InterchangeDataManager_QueryCancelChangeCurrentInterchange(object sender, CancelEventArgs e)
        {
            try
            {
                // Setting e.Cancel inside this call is what stops the manager from switching
                // interchange.
                EnsureCurrentDetailsAreSaved(e);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #endregion


        #region UI Control Events

        private void _PrintButton_Click(object sender, EventArgs e)
        {
            try
            {
                OnPrintInterchangeRequested(_InterchangeDataManager.CurrentInterchange.ICN);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }


        private void _RevertButton_Click(object sender, EventArgs e)
        {
            try
            {
                var confirmationQuestion = string.Format(CultureInfo.CurrentCulture, "Are you sure you want to undo all of your unsaved changes?");
                var result = MessageBox.Show(this, confirmationQuestion, "Are You Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // CancelEdit ends the current session, so BeginEdit is needed to open a new
                    // one for further grid edits. Refresh then redraws the grid with the values
                    // the details now hold.
                    CurrentInterchangeDetails.CancelEdit();
                    CurrentInterchangeDetails.BeginEdit();
                    _InterchangeDetailsPropertyGrid.Refresh();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                // EndEdit commits the session and BeginEdit opens a fresh one, so the details stay
                // editable and IsChanged again drives the panel.
                CurrentInterchangeDetails.EndEdit();
                CurrentInterchangeDetails.BeginEdit();
                _InterchangeDetailsPropertyGrid.Refresh();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #endregion


        #region Internal Methods

        private void EnsureCurrentDetailsAreSaved(CancelEventArgs e)
        {
            if (CurrentInterchangeDetails != null && CurrentInterchangeDetails.IsChanged)
            {
                var message = string.Format(CultureInfo.CurrentCulture, "There are unsaved interchange details on ICN#{0}.{1}{1}Would you like to save them now?", CurrentInterchangeDetails.Interchange.ICN, Environment.NewLine);
                var emb = new Microsoft.SqlServer.MessageBox.ExceptionMessageBox(message, "Save Unsaved Changes?", Microsoft.SqlServer.MessageBox.ExceptionMessageBoxButtons.Custom);
                emb.ShowCheckBox = false;
                emb.ShowToolBar = false;
                // The buttons map in order: Button1 is Revert, Button2 is Save (also the default),
                // and Button3 is Cancel.
                emb.SetButtonText("Revert Changes", "Save Changes", "Cancel");
                emb.DefaultButton = Microsoft.SqlServer.MessageBox.ExceptionMessageBoxDefaultButton.Button2;
                emb.Show(this);

                // Any result other than Save or Revert, including Cancel, sets e.Cancel so that
                // the current interchange stays selected.
                if (emb.CustomDialogResult == Microsoft.SqlServer.MessageBox.ExceptionMessageBoxDialogResult.Button2)
                {
                    CurrentInterchangeDetails.EndEdit();
                }
                else if (emb.CustomDialogResult == Microsoft.SqlServer.MessageBox.ExceptionMessageBoxDialogResult.Button1)
                {
                    CurrentInterchangeDetails.CancelEdit();
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }
        #endregion
    }
}
