/*
 * Provides a dialog for browsing a sign library, editing user-defined signs and handing one chosen
 * sign back to the caller. Filter controls (type combo, search box, top-20 checkbox) call
 * FillDataGrid, which refills the shared _SignLibraryData list bound to the grid and then calls
 * ChangeSelectedItem. ChangeSelectedItem assigns the SelectedSign property, which rescales the
 * preview image, enables edit controls only for user-defined signs under Modify permission, starts
 * an edit session with BeginEdit and rebuilds the property grid through PopulateGrid. The selected
 * item stays in an edit session until EndEdit commits it, and pending changes are offered for
 * saving before the selection changes, before a refilter and when the form closes. ReturnToModule
 * stores the chosen MUTCD code and sign type for the caller to read after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Sign.Properties;


namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// Holds at most one selected sign at a time, and the property grid edits that sign's
    /// properties in place while its edit session is open.
    /// </summary>
    public class SignLibraryForm : RSLDCBaseForm
    {
        /// <summary>
        /// Rows shown in the grid; bound as the grid's DataSource once and then cleared and
        /// refilled in place by FillDataGrid rather than replaced.
        /// </summary>
        private SignLibraryWindows _SignLibraryData;
        /// <summary>
        /// Item currently in an edit session; the value behind SelectedSign and the target of every
        /// image, save and return action.
        /// </summary>
        private SignLibraryItemWindows _SelectedSignItem;
        private AddSignLibraryItemForm _AddNewSign;

        /// <summary>
        /// MUTCD code passed in by the calling module; an empty value or "UNDEFINED" means no
        /// current sign, which skips preselection and disables the select button when the form is
        /// shown.
        /// </summary>
        private string _SignModule_Mutcd;
        /// <summary>
        /// Filled from the database by GetSignTypeData and cast to SignType to preselect the type
        /// filter on load; it stays 0 when no row is found.
        /// </summary>
        private byte _SignModuleSignType;
        private byte _SignModuleFuncCat;
        /// <summary>
        /// Result values written only by ReturnToModule and exposed through MUTCD_Selected and
        /// SignType_Selected.
        /// </summary>
        private string _ReturnMutcd;
        private SignType _ReturnSignType;
        /// <summary>
        /// Stays at the enum's default value when the parameterless constructor is used; add and
        /// edit controls are enabled only when this equals Modify.
        /// </summary>
        private ModulePermissions _Permissions;
        /// <summary>
        /// Set while code changes filter controls itself, so the change handlers return early
        /// instead of starting a refill.
        /// </summary>
        private bool _IgnoreEvent;

        private IContainer components;
        private ToolTip _ToolTip;
        private TableLayoutPanel _RootTableLayoutPanel;
        private Button _SelectSignButton;
        private Panel _FilterForLooksPanel;
        private TableLayoutPanel _FilterTableLayoutPanel;
        private CheckBox _FilterTop20Checkbox;
        private ComboBox _FindTypeComboBox;
        private Label _FindTypeLabel;
        private Label _FilterLabel;
        private Panel _SignEditForLooksPanel;
        private TableLayoutPanel _EditTableLayoutPanel;
        private Button _ClearImageButton;
        private Button _LoadImageButton;
        private Label _ViewLabel;
        private PictureBox _BigSignPictureBox;
        private Button _AddSignButton;
        private Button _DeleteSignButton;
        private Button _SaveEditButton;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SignSmartPropertyGrid;
        private DataGridView _SignDataGridView;
        private Button _SaveImageButton;
        private DataGridViewImageColumn _ImageColumn;
        private DataGridViewTextBoxColumn _MUTCDTextboxColumn;
        private DataGridViewTextBoxColumn _DescriptionTextboxColumn;
        private DataGridViewTextBoxColumn _FunctionTextboxColumn;
        private DataGridViewTextBoxColumn _TypeTextboxColumn;
        private SearchTextBox _SearchTextBox;
        private FlowLayoutPanel flowLayoutPanel1;

        /// <summary>
        /// Button icons are assigned after InitializeComponent, so the form icon set here replaces
        /// the one the designer code assigns.
        /// </summary>
        public SignLibraryForm()
        {
            InitializeComponent();

            _SelectSignButton.Image = Shared.Properties.Resources.accept;
            _SaveImageButton.Image = Sign.Properties.Resources.picture_save;
            _ClearImageButton.Image = Sign.Properties.Resources.delete_image;
            _LoadImageButton.Image = Sign.Properties.Resources.add_image;
            _AddSignButton.Image = Shared.Properties.Resources.add;
            _DeleteSignButton.Image = Shared.Properties.Resources.delete;
            _SaveEditButton.Image = Shared.Properties.Resources.disk;
            Icon = Sign.Properties.Resources.library_icon;

            // Columns are defined in the designer and bind by DataPropertyName, so automatic
            // column generation is switched off to keep extra properties of the bound items out of
            // the grid.
            _SignDataGridView.AutoGenerateColumns = false;
            _SignDataGridView.SetDataGridViewDefaults();
            _SignSmartPropertyGrid.SetStyle(DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.ReadOnlyWithoutComments);
        }

        public SignLibraryForm(ModulePermissions permissions) : this()
        {
            _Permissions = permissions;
            // Only the add button is enabled here; delete, save and image buttons are enabled per
            // selection in the SelectedSign setter.
            _AddSignButton.Enabled = permissions == ModulePermissions.Modify;
        }

        /// <summary>
        /// Visibility hides the whole edit panel (property grid, buttons and preview), leaving the
        /// form as a picker.
        /// </summary>
        public SignLibraryForm(string Mutcd, ModulePermissions permissions, bool Visibility) : this(permissions)
        {
            // An empty Mutcd leaves the field as an empty string, which Load and Shown treat as
            // "no current sign".
            _SignModule_Mutcd = "";
            if (Mutcd.Length > 0)
                _SignModule_Mutcd = Mutcd;

            _EditTableLayoutPanel.Visible = Visibility;

            _SelectSignButton.Visible = true;
        }

        public SignLibraryForm(string Mutcd, ModulePermissions permissions) : this(permissions)
        {
            _SignModule_Mutcd = "";
            if (Mutcd.Length > 0)
                _SignModule_Mutcd = Mutcd;

            _SelectSignButton.Visible = true;
        }
        
        /// <summary>
        /// Starts with the top-20 filter checked; _IgnoreEvent keeps CheckedChanged from refilling
        /// before the form is loaded, and Load builds the limited list itself because the box is
        /// checked.
        /// </summary>
        public SignLibraryForm(ModulePermissions permissions, bool newSign) : this(permissions)
        {
            _SignModule_Mutcd = "";
            _SelectSignButton.Visible = true;

            _IgnoreEvent = true;
            _FilterTop20Checkbox.Checked = true;
            _IgnoreEvent = false;
        }

        /// <summary>
        /// Setting this runs the whole selection switch: preview and buttons for the new value, a
        /// save prompt for the old one, a new edit session and a property grid rebuild.
        /// </summary>
        internal SignLibraryItemWindows SelectedSign
        {
            get { return _SelectedSignItem; }
            set
            {

                // The preview is cleared first so that a null value leaves it empty.
                _BigSignPictureBox.Image = null;

                if (value != null)
                {                    
                    // Images under 320 in both dimensions keep their larger side as the target,
                    // anything else targets 320; for example 200x150 gives 200 and 400x100 gives
                    // 320, before the DPI adjustment.
                    int ImgSize = 320; //maximum image size for the display.
                    Size imgSize = value.DisplayImage.Size;

                    if (imgSize.Height < 320 && imgSize.Width < 320)
                    {
                        if (imgSize.Height < imgSize.Width)
                            ImgSize = imgSize.Width;
                        else
                            ImgSize = imgSize.Height;

                    }

                    Size newSize = value.DisplayImage.Size.GetProportionalSize(ImgSize.AdjustSizeDimensionForDPI(this));

                    Image tempImage = value.DisplayImage.ResizeImage(newSize.Width, newSize.Height);

                    _BigSignPictureBox.Image = tempImage;


                    // Built-in sign types stay read-only even for users with Modify permission.
                    bool editEnabled = value.Type == SignType.UserDefined && _Permissions == ModulePermissions.Modify;

                    _DeleteSignButton.Enabled = editEnabled;
                    _SignSmartPropertyGrid.Enabled = editEnabled;
                    
                    _ClearImageButton.Enabled = editEnabled;
                    _LoadImageButton.Enabled = editEnabled;

                    // Resets the save button from the bold red "changes pending" look set by
                    // _SelectedSign_OnPropertyChanged.
                    _SaveEditButton.Font = new Font(_SaveEditButton.Font, FontStyle.Regular);
                    _SaveEditButton.ForeColor = Color.Black;

                    _SaveEditButton.Enabled = editEnabled;
                }

                // The prompt for the previous item comes after the preview and buttons already
                // show the new value; answering No leaves the previous item's changes uncommitted.
                if (_SelectedSignItem != null && _SelectedSignItem != value && _SelectedSignItem.ChangesPending() &&
                    MessageBox.Show("Save Changes?", "Save", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    _SelectedSignItem.EndEdit();

                _SelectedSignItem = value;

                if (_SelectedSignItem != null)
                {
                    // Removing before adding keeps one subscription when the same item is selected
                    // again.
                    _SelectedSignItem.PropertyChanged -= _SelectedSign_OnPropertyChanged;
                    _SelectedSignItem.PropertyChanged += _SelectedSign_OnPropertyChanged;
                    // Opens the edit session that ChangesPending, EndEdit and the property grid
                    // work against.
                    _SelectedSignItem.BeginEdit();
                }

                // Runs even for null, so clearing the selection also empties the property grid.
                PopulateGrid();
            }
        }

        /// <summary>
        /// Refreshes the preview when the Image property changes, and marks the save button for any
        /// property change.
        /// </summary>
        private void _SelectedSign_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Image")
            {
                _BigSignPictureBox.Image = null;

                // Uses the same 320 limit and larger-side rule as the SelectedSign setter, so the
                // preview size matches either path.
                int ImgSize = 320; //maximum image size for the display.
                Size imgSize = _SelectedSignItem.DisplayImage.Size;
                
                if (imgSize.Height < 320 && imgSize.Width < 320)
                {
                    if (imgSize.Height < imgSize.Width)
                        ImgSize = imgSize.Width;
                    else
                        ImgSize = imgSize.Height;
                }


                Size newSize = _SelectedSignItem.DisplayImage.Size.GetProportionalSize(ImgSize.AdjustSizeDimensionForDPI(this));

                Image tempImage = _SelectedSignItem.DisplayImage.ResizeImage(newSize.Width, newSize.Height);

                _BigSignPictureBox.Image = tempImage;

                _BigSignPictureBox.Refresh();
            }

            // Bold red text on the save button is the only on-screen sign that the current item
            // has unsaved edits.
            _SaveEditButton.Font = new Font(_SaveEditButton.Font, FontStyle.Bold);
            _SaveEditButton.ForeColor = Color.Red;
        }

        /// <summary>
        /// Read by the caller after the dialog returns OK; it stays null when the dialog was
        /// cancelled or nothing was selected.
        /// </summary>
        public string MUTCD_Selected
        {
            get { return _ReturnMutcd; }
            set
            {
                if (_ReturnMutcd != value)
                    _ReturnMutcd = value;
            }
        }

        public SignType SignType_Selected
        {
            get { return _ReturnSignType; }
            set
            {
                if (_ReturnSignType != value)
                    _ReturnSignType = value;
            }
        }

        /// <summary>
        /// Fills the type filter, preselects the caller's sign type, then loads the list only when
        /// there is a caller sign or the top-20 filter is checked; otherwise the grid starts empty
        /// until a filter changes.
        /// </summary>
        private void SignLibraryForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Setting DataSource and Text on the combo raises SelectedIndexChanged, which
                // would otherwise call FillDataGrid before setup is done.
                _IgnoreEvent = true;
                _FindTypeComboBox.DataSource = SharedUtils.MakeEnumDescriptionList<SignType>(true);
                SharedUtils.MakeEnumDescriptionList<FunctionalClass>(true);

                if (_SignModule_Mutcd != null && _SignModule_Mutcd.Length > 0 && _SignModule_Mutcd.ToUpper() != "UNDEFINED")
                {
                    GetSignTypeData(_SignModule_Mutcd);
                    // Selects the combo entry whose text matches the enum description of the
                    // looked-up type, so the list is filtered to the caller's sign type.
                    _FindTypeComboBox.Text = ((SignType)_SignModuleSignType).GetEnumDescription();
                }

                _IgnoreEvent = false;

                // 0 means no row limit; 20 applies when the top-20 box is checked.
                int limitAmt = 0;
                if (_FilterTop20Checkbox.Checked)
                    limitAmt = 20;

                if ((_SignModule_Mutcd != null && _SignModule_Mutcd.Length > 0 && _SignModule_Mutcd.ToUpper() != "UNDEFINED") || _FilterTop20Checkbox.Checked)
                {
                    // The list is built straight from the current filter values here, bypassing
                    // FillDataGrid and its progress dialog.
                    _SignLibraryData = new SignLibraryWindows(_FindTypeComboBox.Text, _SearchTextBox.Text, limitAmt);

                    _SignDataGridView.DataSource = _SignLibraryData;
                    _SignDataGridView.Rows[0].Selected = true;

                    //Select the module's current sign
                    foreach (DataGridViewRow item in _SignDataGridView.Rows)
                    {
                        // Cells[1] is the MUTCD column; the matching row is selected, scrolled
                        // into view and made the current sign.
                        if ((string) _SignDataGridView.Rows[item.Index].Cells[1].Value == _SignModule_Mutcd)
                        {
                            _SignDataGridView.Rows[item.Index].Selected = true;
                            _SignDataGridView.FirstDisplayedScrollingRowIndex = item.Index;
                            ChangeSelectedItem();
                        }
                    }
                }

                SetToolTips();

                // With no sign selected the image buttons start disabled, since the setter never
                // ran to set them.
                if (_SelectedSignItem == null)
                {
                    _LoadImageButton.Enabled = false;
                    _ClearImageButton.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading closes the form after reporting the error.
                ex.DisplayException(this);
                Close();
            }
        }

        private void SignLibraryForm_Shown(object sender, EventArgs e)
        {
            try
            {
                // Selecting a sign back is allowed at once only when the caller supplied a real
                // MUTCD; ChangeSelectedItem turns the button on later when a row is selected.
                _SelectSignButton.Enabled = _SignModule_Mutcd != null && _SignModule_Mutcd.Length > 0 && _SignModule_Mutcd.ToUpper() != "UNDEFINED";

                //trigger form shown event to set focus
                _SearchTextBox.Focus();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }            
        }

        #region Grid Events

        /// <summary>
        /// Selection follows the row under the mouse; a press outside any row, or when no row is
        /// selected, changes nothing.
        /// </summary>
        private void _SignDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (_SignDataGridView.SelectedRows.Count < 1) return;

                DataGridView.HitTestInfo selectedRow = _SignDataGridView.HitTest(e.X, e.Y);

                if (selectedRow.RowIndex == -1) return;

                _SignDataGridView.ClearSelection();
                _SignDataGridView.Rows[selectedRow.RowIndex].Selected = true;
                ChangeSelectedItem();
                return;
               
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        #endregion

        #region filter events

        private void _FindTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_IgnoreEvent) return;

            try
            {
                FillDataGrid();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _FindFcnComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_IgnoreEvent) return;

            try
            {
                FillDataGrid();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Waits for a 500 ms pause in typing before refilling; the first DelayedEvent call returns
        /// true when an event with this key is already pending, so repeated keystrokes do not queue
        /// more refills.
        /// </summary>
        private void _FindCodeStartsTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_IgnoreEvent) return;

            string eventKey = "FindeCodeStartsTextBox TextChanged";

            if (DelayedEventHandler.DelayedEvent(this, eventKey)) return;

            DelayedEventHandler.DelayedEvent(this, eventKey, System.Threading.SynchronizationContext.Current, 500, delegate()
            {
                try
                {
                    FillDataGrid();
                }
                catch (Exception ex)
                {
                    ex.DisplayException(this);
                }
            });
        }

        private void _FindCodeContainsTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_IgnoreEvent) return;

            string eventKey = "FindCodeContainsTextBox TextChanged";

            if (DelayedEventHandler.DelayedEvent(this, eventKey)) return;

            DelayedEventHandler.DelayedEvent(this, eventKey, System.Threading.SynchronizationContext.Current, 500, delegate()
            {
                try
                {
                    FillDataGrid();
                }
                catch (Exception ex)
                {
                    ex.DisplayException(this);
                }
            });
        }

        private void _FindDescrTextBox_TextChanged(object sender, EventArgs e)
        {
            if (_IgnoreEvent) return;

            string eventKey = "FindDescrTextBox TextChanged";

            if (DelayedEventHandler.DelayedEvent(this, eventKey)) return;

            DelayedEventHandler.DelayedEvent(this, eventKey, System.Threading.SynchronizationContext.Current, 500, delegate()
            {
                try
                {
                    FillDataGrid();
                }
                catch (Exception ex)
                {
                    ex.DisplayException(this);
                }
            });
        }

        /// <summary>
        /// Rebuilds the list whenever the top-20 limit is switched on or off.
        /// </summary>
        private void _FilterTop20Checkbox_CheckedChanged(object sender, EventArgs e)
        {
            if (_IgnoreEvent) return;

            try
            {
                FillDataGrid();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        #endregion

        #region Button Events

        /// <summary>
        /// Deletes only user-defined signs, and only when no inventory sign uses the code; the grid
        /// is disabled while the check and prompts run.
        /// </summary>
        private void _DeleteSignButton_Click(object sender, EventArgs e)
        {
            if (_SignDataGridView.DataSource == null) return;
            if (_SignDataGridView.SelectedRows.Count <= 0) return;

            SignLibraryItemWindows selectedItem = (SignLibraryItemWindows)_SignDataGridView.SelectedRows[0].DataBoundItem;
            if (selectedItem.Type != SignType.UserDefined)
            {
                MessageBox.Show(this, "You can only delete signs that have been definied by you, or other Roadsoft users.",
                "Unable To Delete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            _SignDataGridView.Enabled = false;

            // Inventory usage decides the branch: 0 allows deletion after confirmation, 1 and more
            // than 1 each show a warning with the count, for example "3 instances".
            int signsUsingCodeCount = SignLibraryItem.CountOfSignsUsingCode(selectedItem.MUTCDCode);

            if (signsUsingCodeCount == 0)
            {
                if (MessageBox.Show("The selected sign will be deleted.  Continue?", "Delete Pending",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // The code is read from selectedItem, the row checked above.
                    SignLibraryItem.DeleteMUTCD(selectedItem.MUTCDCode);

                    try
                    {
                        // FillDataGrid rebuilds the list from the database so the deleted row
                        // disappears.
                        FillDataGrid();

                        MessageBox.Show("Sign deleted successfully.", "Delete Sign", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        ex.DisplayException(this);
                    }
                }
            }
            else if (signsUsingCodeCount == 1)
            {
                MessageBox.Show("Unable to delete.  1 instance of this sign is in your sign inventory.", "Cannot Delete",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (signsUsingCodeCount > 1)
            {
                MessageBox.Show(String.Format("Unable to delete.  {0} instances of this sign are in your sign inventory.", signsUsingCodeCount), "Cannot Delete",
                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            _SignDataGridView.Enabled = true;
        }

        /// <summary>
        /// Opens the add dialog seeded with the current row's MUTCD, then, if a new sign with a
        /// different code came back, clears the filters, searches for the new code and selects its
        /// row.
        /// </summary>
        private void _AddSignButton_Click(object sender, EventArgs e)
        {
            _SignDataGridView.Enabled = false;

            string prevCode = string.Empty;

            // Cells[1] is the MUTCD column; with an empty grid the add dialog gets an empty code.
            if (_SignDataGridView.Rows.Count > 0)
                prevCode = (string)_SignDataGridView.Rows[_SignDataGridView.CurrentRow.Index].Cells[1].Value;

            _AddNewSign = new AddSignLibraryItemForm(prevCode);
            _AddNewSign.ShowDialog(this);

            // A null NewSign or one with the same code as the seed counts as nothing added, so the
            // grid is left as it was.
            if ((_AddNewSign.NewSign != null) && (prevCode != _AddNewSign.NewSign.MUTCDCode))
            {
                // ClearFilter resets the filters under _IgnoreEvent, so no refill runs for these
                // resets.
                ClearFilter();
                _SearchTextBox.Text = _AddNewSign.NewSign.MUTCDCode;

                if (_SignDataGridView.Rows.Count > 0)
                {
                    _SignDataGridView.ClearSelection();

                    // A sign not found in the list falls back to row 0.
                    int rowIndex = _SignLibraryData.IndexOf(_AddNewSign.NewSign);

                    if (rowIndex < 0)
                        rowIndex = 0;

                    _SignDataGridView.Rows[rowIndex].Selected = true;
                    _SignDataGridView.FirstDisplayedScrollingRowIndex = _SignDataGridView.Rows[rowIndex].Index;
                    ChangeSelectedItem();
                }
            }

            _SignDataGridView.Enabled = true;
        }

        /// <summary>
        /// Removes the stored image bytes, shows the empty-sign placeholder in the list and
        /// preview, and flags the image as changed for the next save.
        /// </summary>
        private void _ClearImageButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_SignDataGridView.SelectedRows.Count <= 0) return;
                if (_SelectedSignItem == null) return;
                if (MessageBox.Show("Clear Image from Sign.  Continue?", "Clear Image?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                _SelectedSignItem.Image = null;
                _SelectedSignItem.DisplayImage = Resources.EmptySignImage;

                _SignDataGridView.Refresh();
                _SignSmartPropertyGrid.Refresh();

                // Sizes the placeholder with the same 320 limit and larger-side rule used for sign
                // images.
                int ImgSize = 320; //maximum image size for the display.
                Size imgSize = Resources.EmptySignImage.Size;
                if (imgSize.Height < 320 && imgSize.Width < 320)
                {
                    if (imgSize.Height < imgSize.Width)
                        ImgSize = imgSize.Width;
                    else
                        ImgSize = imgSize.Height;
                }


                Size newSize = Resources.EmptySignImage.Size.GetProportionalSize(ImgSize.AdjustSizeDimensionForDPI(this));

                Image tempImage = ((Image)Properties.Resources.EmptySignImage).ResizeImage(newSize.Width, newSize.Height);

                _BigSignPictureBox.Image = tempImage;
                _SelectedSignItem.ImageUpdated = true;

            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Exports the selected sign's stored image bytes as a PNG file named by default after its
        /// MUTCD code.
        /// </summary>
        private void _SaveImageButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_SelectedSignItem == null) return;

                string newFileName = string.Empty;
                
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.AddExtension = true;
                    sfd.DefaultExt = ".png";
                    sfd.FileName = _SelectedSignItem.MUTCDCode;
                    sfd.OverwritePrompt = true;
                    sfd.Title = "Save Selected Image";

                    if (sfd.ShowDialog(this) == DialogResult.Cancel)
                        return;

                    newFileName = sfd.FileName;
                }

                ImageConverter imgConv = new ImageConverter();

                // ImageConverter turns the stored byte array back into an Image before saving.
                Image img = (Image)imgConv.ConvertFrom(_SelectedSignItem.Image);
                img.Save(newFileName, ImageFormat.Png);

                MessageBox.Show(this, "Image Saved to: " + Environment.NewLine + newFileName, "Save Image", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }            
        }

        /// <summary>
        /// Replaces the selected sign's image with one picked by the user, keeping the displayed
        /// image and the stored byte array in step.
        /// </summary>
        private void _LoadImageButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_SignDataGridView.SelectedRows.Count <= 0) return;
                if (_SelectedSignItem == null) return;


                // A null result means no image was loaded, and nothing changes.
                Image Img = SharedUtils.ImageLoadProcess(1000000);
                if (Img != null)
                {
                    _SelectedSignItem.DisplayImage = Img;
                    _SelectedSignItem.Image = Img.ConvertToByteArray();

                    _SignDataGridView.Refresh();
                    _SignSmartPropertyGrid.Refresh();

                    // The loaded image goes to the preview as is, without the 320 scaling used
                    // elsewhere.
                    _BigSignPictureBox.Image = Img;
                    _SelectedSignItem.ImageUpdated = true;
                }

            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }            
        }

        /// <summary>
        /// Commits the current edits and opens a new edit session at once, so the same sign can
        /// keep being edited after saving.
        /// </summary>
        private void _SaveEditButton_Click(object sender, EventArgs e)
        {            
            try
            {
                if (_SignDataGridView.SelectedRows.Count <= 0) return;
                if (_SelectedSignItem == null) return;

                _SelectedSignItem.EndEdit();

                _SelectedSignItem.BeginEdit();

                _SaveEditButton.Font = new Font(_SaveEditButton.Font, FontStyle.Regular);
                _SaveEditButton.ForeColor = Color.Black;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        #endregion

        /// <summary>
        /// A double-click anywhere on the grid returns the current selection to the caller and
        /// closes the form.
        /// </summary>
        private void _SignDataGridView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                ReturnToModule();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _SelectSignButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Pending edits are committed without a prompt when the user is allowed to save,
                // before the sign is returned.
                if (_SaveEditButton.Enabled && _SelectedSignItem != null)
                    _SelectedSignItem.EndEdit();

                ReturnToModule();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _SearchTextBox_Search(object sender, EventArgs e)
        {
            try
            {
                if (_IgnoreEvent) return;

                FillDataGrid();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Offers to commit pending edits on close; answering No closes without saving.
        /// </summary>
        private void SignLibraryForm_FormClosing(object sender, FormClosingEventArgs e)
        {

            if (_SelectedSignItem == null) return;

            if (_SelectedSignItem.ChangesPending() && MessageBox.Show(
                "Save Changes?", "Save", MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                _SelectedSignItem.EndEdit();
            }
        }

        #region methods

        /// <summary>
        /// Turns the grid's selected row into SelectedSign; no data source or no selected row
        /// clears the selection, and no selected row also disables the select button.
        /// </summary>
        private void ChangeSelectedItem()
        {
            try
            {
                if (_SignDataGridView.DataSource == null)
                {
                    SelectedSign = null;
                    return;
                }

                if (_SignDataGridView.SelectedRows.Count <= 0)
                {
                    _SelectSignButton.Enabled = false;
                    SelectedSign = null;
                    return;
                }
            
            
                _SelectSignButton.Enabled = true;

                SignLibraryItemWindows selectedItem = (SignLibraryItemWindows)_SignDataGridView.SelectedRows[0].DataBoundItem;
                
                SelectedSign = selectedItem;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }            
        }

        private void GetSignTypeData(string mutcd)
        {
            // Reads one row from the stored procedure for the given MUTCD; the byte casts need the
            // SignType and FuncCat columns to come back as byte values.
            DataRow record = Procs.GetDataRow(
                CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.SIGN_MUTCD_Get", "@MUTCD", mutcd);

            if (record != null)
            {
                _SignModuleSignType = (byte)record["SignType"];
                _SignModuleFuncCat = (byte)record["FuncCat"];
            }
        }

        /// <summary>
        /// Refills the list from the current filters inside a modal progress dialog, after offering
        /// to save pending edits and resetting the edit controls.
        /// </summary>
        private void FillDataGrid()
        {
            if (_SelectedSignItem != null)
                if (_SelectedSignItem.ChangesPending())
                    if (MessageBox.Show("Save Changes?", "Save", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        _SelectedSignItem.EndEdit();
                    }
            // Asked once here: the dropped item (its image cleared below) is not asked about again.
            _SelectedSignItem = null;

            // LongProcessRunnerForm runs the lambda while its dialog is shown; every control read
            // or write inside goes through DoOnUIThread.
            using (LongProcessRunnerForm lpf = new LongProcessRunnerForm(() =>
            {
                try
                {
                    if (_SignLibraryData != null)
                    {
                        this.DoOnUIThread(() =>
                        {
                            // Display images are released before the list is cleared, and the
                            // forced collections that follow free their memory before new images
                            // load.
                            foreach(var itm in _SignLibraryData)
                            {
                                itm.DisplayImage = null;
                            }
                            _SignLibraryData.Clear();
                        }, true);
                    }
                    GC.Collect();
                    GC.WaitForFullGCComplete();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();

                    this.DoOnUIThread(() =>
                    {
                        _BigSignPictureBox.Image = null;

                        _SignSmartPropertyGrid.Enabled = false;

                        _ClearImageButton.Enabled = false;
                        _LoadImageButton.Enabled = false;

                        _DeleteSignButton.Enabled = false;

                        _SaveEditButton.Enabled = false;
                        _SaveEditButton.Font = new Font(_SaveEditButton.Font, FontStyle.Regular);
                        _SaveEditButton.ForeColor = Color.Black;
                    }, true);

                    int limitRecords = 0;
                    string type = string.Empty;
                    string search = string.Empty;

                    // Filter values are copied out through DoOnUIThread so the query below works
                    // on plain strings and a number.
                    this.DoOnUIThread(() =>
                    {
                        type = _FindTypeComboBox.Text;
                        search = _SearchTextBox.Text;

                        if (_FilterTop20Checkbox.Checked)
                            limitRecords = 20;
                    }, true);

                    // With type ALL, no search text and no limit the refill stops here, leaving
                    // the cleared list and an empty grid instead of loading the whole library.
                    if (type.EqualsIgnoreCase("ALL") && search.IsNullOrEmpty() && limitRecords == 0)
                        return;

                    // Runs the query with the copied filter values before returning to the UI
                    // thread.
                    var slw = new SignLibraryWindows(type, search, limitRecords);

                    this.DoOnUIThread(() =>
                    {
                        // New rows are added to the existing bound list, so the grid keeps its
                        // DataSource; the first refill assigns the list instead.
                        if (_SignLibraryData == null)
                            _SignLibraryData = slw;
                        else
                        {
                            foreach (var itm in slw)
                            {
                                _SignLibraryData.Add(itm);
                            }
                        }

                        if (_SignDataGridView.DataSource == null)
                        {
                            _SignDataGridView.DataSource = _SignLibraryData;
                        }

                        _SignDataGridView.ClearSelection();
                        // The first row becomes the selection; an empty result disables every edit
                        // control.
                        if (_SignDataGridView.RowCount > 0)
                            _SignDataGridView.Rows[0].Selected = true;
                        else
                        {
                            _SignSmartPropertyGrid.Enabled = false;

                            _ClearImageButton.Enabled = false;
                            _LoadImageButton.Enabled = false;

                            _DeleteSignButton.Enabled = false;

                            _SaveEditButton.Font = new Font(_SaveEditButton.Font, FontStyle.Regular);
                            _SaveEditButton.ForeColor = Color.Black;
                            _SaveEditButton.Enabled = false;
                        }
                        ChangeSelectedItem();
                    }, false);
                    
                }
                catch (Exception ex)
                {
                    // Errors are shown on the UI thread because the lambda's exceptions do not
                    // leave the progress dialog.
                    this.DoOnUIThread(() =>
                    {
                        ex.DisplayException(this);
                    }, false);
                }
            }, "Filtering Signs"))
            {
                Cursor = Cursors.WaitCursor;

                lpf.ShowDialog(this);

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds the property grid for the selected sign; each row binds to a property of the
        /// item by name, so edits write straight into the item inside its edit session.
        /// </summary>
        public void PopulateGrid()
        {
            _SignSmartPropertyGrid.Clear();
            if (_SelectedSignItem == null) return;

            var rootcat = _SignSmartPropertyGrid.AppendRootCategory(0, "Selected Sign");

            // adding property instance to the category:
            _SignSmartPropertyGrid.AppendProperty(rootcat, 0, "MUTCD", _SelectedSignItem, "MUTCDCode", "");

            // The description row is given double height and a multi-line editor.
            var PropEnum = _SignSmartPropertyGrid.AppendProperty(rootcat, 0, "Description", _SelectedSignItem, "MUTCDDescription", "");
            PropEnum.Property.HeightMultiplier = 2;
            PropEnum.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
            PropEnum.Property.Feel = _SignSmartPropertyGrid.GetRegisteredFeel("multilineedit");
            _SignSmartPropertyGrid.AppendProperty(rootcat, 0, "Functional Category", _SelectedSignItem, "FunctionalCategory", "");
            // Sign type is shown read-only, since it decides whether the sign can be edited at
            // all.
            _SignSmartPropertyGrid.AppendProperty(rootcat, 0, "Sign Type", _SelectedSignItem, "Type", "").SetPropertyReadOnly();
            _SignSmartPropertyGrid.AppendProperty(rootcat, 0, "Background Color", _SelectedSignItem, "BackgroundColor", "");
            _SignSmartPropertyGrid.AppendProperty(rootcat, 0, "Legend Color", _SelectedSignItem, "LegendColor", "");
            // Bold Symbol is shown and edited as a checkbox.
            PropEnum = _SignSmartPropertyGrid.AppendProperty(rootcat, 0, "Bold Symbol", _SelectedSignItem, "BoldSymbol", "");
            PropEnum.Property.Feel = _SignSmartPropertyGrid.GetRegisteredFeel("checkbox");
            PropEnum.Property.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            _SignSmartPropertyGrid.AppendProperty(rootcat, 0, "Sheet Shape", _SelectedSignItem, "SheetShape", "");
            _SignSmartPropertyGrid.AppendProperty(rootcat, 0, "Auxiliary Color 1", _SelectedSignItem, "AuxColor1", "");
            _SignSmartPropertyGrid.AppendProperty(rootcat, 0, "Auxiliary Color 2", _SelectedSignItem, "AuxColor2", "");

            // A blank read-only row spaces the image entry away from the other properties.
            _SignSmartPropertyGrid.AppendManagedProperty(rootcat, 0, "   ", typeof(string), "", "").SetPropertyReadOnly();
            _SignSmartPropertyGrid.AppendProperty(rootcat, 0, "Sign Image", _SelectedSignItem, "DisplayImage", "");

            _SignSmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Records the chosen sign's code and type for the caller and closes with OK, or closes
        /// with Cancel when nothing is selected.
        /// </summary>
        private void ReturnToModule()
        {
            if (_SelectedSignItem == null)
                DialogResult = DialogResult.Cancel;
            else
            {
                _ReturnMutcd = _SelectedSignItem.MUTCDCode;
                _ReturnSignType = _SelectedSignItem.Type;
                DialogResult = DialogResult.OK;
            }

            Close();
        }

        private void SetToolTips()
        {
            _ToolTip.SetToolTip(_SaveEditButton, "Save Changes");
            _ToolTip.SetToolTip(_DeleteSignButton, "Delete Sign from Database");
            _ToolTip.SetToolTip(_AddSignButton, "Add New User Defined Sign");
            _ToolTip.SetToolTip(_LoadImageButton, "Load Image");
            _ToolTip.SetToolTip(_ClearImageButton, "Clear Image");
            _ToolTip.SetToolTip(_SelectSignButton, "Use the selected MUTCD Code for the sign");
            _ToolTip.SetToolTip(_SaveImageButton, "Export copy of Image");
        }

        /// <summary>
        /// Resets all three filters to "ALL", empty search and no limit under _IgnoreEvent, so none
        /// of the resets starts a refill.
        /// </summary>
        private void ClearFilter()
        {
            _IgnoreEvent = true;
            _FindTypeComboBox.Text = "ALL";
            _SearchTextBox.Text =  "";
            _FilterTop20Checkbox.Checked = false;
            _IgnoreEvent = false;
        }

        #endregion
        
        /// <summary>
        /// Disposes the designer components and the sign list; an exception from disposing the list
        /// is ignored so base disposal still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (_SignLibraryData != null)
                {
                    try
                    {
                        _SignLibraryData.Dispose();
                    }
                    catch
                    {

                    }
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout: filters and sign grid on the left, property grid, buttons and preview
        /// on the right, and the select button along the bottom. Grid column order matters because
        /// code reads Cells[1] as the MUTCD code; Function and Type columns have no
        /// DataPropertyName and stay hidden. The search box raises Search after its 1000 ms
        /// SearchDelay, and the select button starts hidden until a constructor that takes a MUTCD
        /// shows it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle alternatingRowStyle = new DataGridViewCellStyle();
            this._ToolTip = new ToolTip(this.components);
            this._RootTableLayoutPanel = new TableLayoutPanel();
            this._SelectSignButton = new Button();
            this._FilterForLooksPanel = new Panel();
            this._FilterTableLayoutPanel = new TableLayoutPanel();
            this._FilterTop20Checkbox = new CheckBox();
            this._FindTypeComboBox = new ComboBox();
            this._FindTypeLabel = new Label();
            this._FilterLabel = new Label();
            this._SearchTextBox = new SearchTextBox();
            this._SignEditForLooksPanel = new Panel();
            this._EditTableLayoutPanel = new TableLayoutPanel();
            this._ViewLabel = new Label();
            this._BigSignPictureBox = new PictureBox();
            this._SignSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this._AddSignButton = new Button();
            this._LoadImageButton = new Button();
            this._ClearImageButton = new Button();
            this._SaveImageButton = new Button();
            this._SaveEditButton = new Button();
            this._DeleteSignButton = new Button();
            this._SignDataGridView = new DataGridView();
            this._ImageColumn = new DataGridViewImageColumn();
            this._MUTCDTextboxColumn = new DataGridViewTextBoxColumn();
            this._DescriptionTextboxColumn = new DataGridViewTextBoxColumn();
            this._FunctionTextboxColumn = new DataGridViewTextBoxColumn();
            this._TypeTextboxColumn = new DataGridViewTextBoxColumn();
            this._RootTableLayoutPanel.SuspendLayout();
            this._FilterForLooksPanel.SuspendLayout();
            this._FilterTableLayoutPanel.SuspendLayout();
            this._SignEditForLooksPanel.SuspendLayout();
            this._EditTableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)(this._BigSignPictureBox)).BeginInit();
            ((ISupportInitialize)(this._SignSmartPropertyGrid)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this._SignDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _RootTableLayoutPanel
            // 
            this._RootTableLayoutPanel.ColumnCount = 2;
            this._RootTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            this._RootTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
            this._RootTableLayoutPanel.Controls.Add(this._SelectSignButton, 0, 2);
            this._RootTableLayoutPanel.Controls.Add(this._FilterForLooksPanel, 0, 0);
            this._RootTableLayoutPanel.Controls.Add(this._SignEditForLooksPanel, 1, 0);
            this._RootTableLayoutPanel.Controls.Add(this._SignDataGridView, 0, 1);
            this._RootTableLayoutPanel.Dock = DockStyle.Fill;
            this._RootTableLayoutPanel.Location = new Point(0, 0);
            this._RootTableLayoutPanel.Name = "_RootTableLayoutPanel";
            this._RootTableLayoutPanel.RowCount = 2;
            this._RootTableLayoutPanel.RowStyles.Add(new RowStyle());
            this._RootTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this._RootTableLayoutPanel.RowStyles.Add(new RowStyle());
            this._RootTableLayoutPanel.Size = new Size(980, 578);
            this._RootTableLayoutPanel.TabIndex = 0;
            // 
            // _SelectSignButton
            // 
            this._SelectSignButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._RootTableLayoutPanel.SetColumnSpan(this._SelectSignButton, 2);
            this._SelectSignButton.Location = new Point(833, 515);
            this._SelectSignButton.MinimumSize = new Size(0, 60);
            this._SelectSignButton.Name = "_SelectSignButton";
            this._SelectSignButton.Size = new Size(144, 60);
            this._SelectSignButton.TabIndex = 1;
            this._SelectSignButton.Text = "Use &selected Sign";
            this._SelectSignButton.TextAlign = ContentAlignment.MiddleRight;
            this._SelectSignButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._SelectSignButton.UseVisualStyleBackColor = true;
            this._SelectSignButton.Visible = false;
            this._SelectSignButton.Click += new EventHandler(this._SelectSignButton_Click);
            // 
            // _FilterForLooksPanel
            // 
            this._FilterForLooksPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this._FilterForLooksPanel.AutoSize = true;
            this._FilterForLooksPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._FilterForLooksPanel.BackColor = SystemColors.ActiveBorder;
            this._FilterForLooksPanel.Controls.Add(this._FilterTableLayoutPanel);
            this._FilterForLooksPanel.Location = new Point(3, 3);
            this._FilterForLooksPanel.Name = "_FilterForLooksPanel";
            this._FilterForLooksPanel.Padding = new Padding(1);
            this._FilterForLooksPanel.Size = new Size(386, 82);
            this._FilterForLooksPanel.TabIndex = 40;
            // 
            // _FilterTableLayoutPanel
            // 
            this._FilterTableLayoutPanel.AutoSize = true;
            this._FilterTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._FilterTableLayoutPanel.BackColor = SystemColors.Control;
            this._FilterTableLayoutPanel.ColumnCount = 2;
            this._FilterTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this._FilterTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._FilterTableLayoutPanel.Controls.Add(this._FilterTop20Checkbox, 1, 0);
            this._FilterTableLayoutPanel.Controls.Add(this._FindTypeComboBox, 1, 2);
            this._FilterTableLayoutPanel.Controls.Add(this._FindTypeLabel, 0, 2);
            this._FilterTableLayoutPanel.Controls.Add(this._FilterLabel, 0, 0);
            this._FilterTableLayoutPanel.Controls.Add(this._SearchTextBox, 0, 1);
            this._FilterTableLayoutPanel.Dock = DockStyle.Fill;
            this._FilterTableLayoutPanel.Location = new Point(1, 1);
            this._FilterTableLayoutPanel.Margin = new Padding(0);
            this._FilterTableLayoutPanel.Name = "_FilterTableLayoutPanel";
            this._FilterTableLayoutPanel.RowCount = 4;
            this._FilterTableLayoutPanel.RowStyles.Add(new RowStyle());
            this._FilterTableLayoutPanel.RowStyles.Add(new RowStyle());
            this._FilterTableLayoutPanel.RowStyles.Add(new RowStyle());
            this._FilterTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this._FilterTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this._FilterTableLayoutPanel.Size = new Size(384, 80);
            this._FilterTableLayoutPanel.TabIndex = 0;
            // 
            // _FilterTop20Checkbox
            // 
            this._FilterTop20Checkbox.Anchor = AnchorStyles.Left;
            this._FilterTop20Checkbox.AutoSize = true;
            this._FilterTop20Checkbox.Location = new Point(86, 3);
            this._FilterTop20Checkbox.Name = "_FilterTop20Checkbox";
            this._FilterTop20Checkbox.Size = new Size(114, 17);
            this._FilterTop20Checkbox.TabIndex = 0;
            this._FilterTop20Checkbox.Text = "Filter Top 20 Signs";
            this._FilterTop20Checkbox.UseVisualStyleBackColor = true;
            this._FilterTop20Checkbox.CheckedChanged += new EventHandler(this._FilterTop20Checkbox_CheckedChanged);
            // 
            // _FindTypeComboBox
            // 
            this._FindTypeComboBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this._FindTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this._FindTypeComboBox.FormattingEnabled = true;
            this._FindTypeComboBox.Location = new Point(86, 56);
            this._FindTypeComboBox.Name = "_FindTypeComboBox";
            this._FindTypeComboBox.Size = new Size(295, 21);
            this._FindTypeComboBox.TabIndex = 4;
            this._FindTypeComboBox.SelectedIndexChanged += new EventHandler(this._FindTypeComboBox_SelectedIndexChanged);
            // 
            // _FindTypeLabel
            // 
            this._FindTypeLabel.Anchor = AnchorStyles.Right;
            this._FindTypeLabel.AutoSize = true;
            this._FindTypeLabel.Location = new Point(22, 60);
            this._FindTypeLabel.Name = "_FindTypeLabel";
            this._FindTypeLabel.Size = new Size(58, 13);
            this._FindTypeLabel.TabIndex = 3;
            this._FindTypeLabel.Text = "Sign Type:";
            // 
            // _FilterLabel
            // 
            this._FilterLabel.Anchor = AnchorStyles.Left;
            this._FilterLabel.AutoSize = true;
            this._FilterLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._FilterLabel.Location = new Point(3, 5);
            this._FilterLabel.Margin = new Padding(3, 3, 3, 3);
            this._FilterLabel.Name = "_FilterLabel";
            this._FilterLabel.Size = new Size(77, 13);
            this._FilterLabel.TabIndex = 1;
            this._FilterLabel.Text = "Library Filter";
            this._FilterLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _SearchTextBox
            // 
            this._FilterTableLayoutPanel.SetColumnSpan(this._SearchTextBox, 2);
            this._SearchTextBox.Dock = DockStyle.Fill;
            this._SearchTextBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._SearchTextBox.Location = new Point(3, 26);
            this._SearchTextBox.Name = "_SearchTextBox";
            this._SearchTextBox.SearchDelay = 1000;
            this._SearchTextBox.SearchPrompt = "Search by MUTCD or Description";
            this._SearchTextBox.Size = new Size(378, 24);
            this._SearchTextBox.TabIndex = 2;
            this._SearchTextBox.Search += new EventHandler(this._SearchTextBox_Search);
            // 
            // _SignEditForLooksPanel
            // 
            this._SignEditForLooksPanel.AutoSize = true;
            this._SignEditForLooksPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._SignEditForLooksPanel.BackColor = SystemColors.ActiveBorder;
            this._SignEditForLooksPanel.Controls.Add(this._EditTableLayoutPanel);
            this._SignEditForLooksPanel.Dock = DockStyle.Fill;
            this._SignEditForLooksPanel.Location = new Point(395, 3);
            this._SignEditForLooksPanel.Name = "_SignEditForLooksPanel";
            this._SignEditForLooksPanel.Padding = new Padding(1);
            this._RootTableLayoutPanel.SetRowSpan(this._SignEditForLooksPanel, 2);
            this._SignEditForLooksPanel.Size = new Size(582, 506);
            this._SignEditForLooksPanel.TabIndex = 42;
            // 
            // _EditTableLayoutPanel
            // 
            this._EditTableLayoutPanel.AutoSize = true;
            this._EditTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._EditTableLayoutPanel.BackColor = SystemColors.Control;
            this._EditTableLayoutPanel.ColumnCount = 1;
            this._EditTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._EditTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this._EditTableLayoutPanel.Controls.Add(this._ViewLabel, 0, 0);
            this._EditTableLayoutPanel.Controls.Add(this._BigSignPictureBox, 0, 3);
            this._EditTableLayoutPanel.Controls.Add(this._SignSmartPropertyGrid, 0, 1);
            this._EditTableLayoutPanel.Controls.Add(this.flowLayoutPanel1, 0, 2);
            this._EditTableLayoutPanel.Dock = DockStyle.Fill;
            this._EditTableLayoutPanel.Location = new Point(1, 1);
            this._EditTableLayoutPanel.Margin = new Padding(0);
            this._EditTableLayoutPanel.Name = "_EditTableLayoutPanel";
            this._EditTableLayoutPanel.RowCount = 4;
            this._EditTableLayoutPanel.RowStyles.Add(new RowStyle());
            this._EditTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this._EditTableLayoutPanel.RowStyles.Add(new RowStyle());
            this._EditTableLayoutPanel.RowStyles.Add(new RowStyle());
            this._EditTableLayoutPanel.Size = new Size(580, 504);
            this._EditTableLayoutPanel.TabIndex = 0;
            // 
            // _ViewLabel
            // 
            this._ViewLabel.AutoSize = true;
            this._ViewLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._ViewLabel.Location = new Point(3, 3);
            this._ViewLabel.Margin = new Padding(3, 3, 3, 3);
            this._ViewLabel.Name = "_ViewLabel";
            this._ViewLabel.Size = new Size(153, 13);
            this._ViewLabel.TabIndex = 0;
            this._ViewLabel.Text = "View / Edit Selected Sign";
            // 
            // _BigSignPictureBox
            // 
            this._BigSignPictureBox.Anchor = AnchorStyles.Top;
            this._BigSignPictureBox.Location = new Point(138, 301);
            this._BigSignPictureBox.MinimumSize = new Size(2, 200);
            this._BigSignPictureBox.Name = "_BigSignPictureBox";
            this._BigSignPictureBox.Size = new Size(303, 200);
            this._BigSignPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            this._BigSignPictureBox.TabIndex = 35;
            this._BigSignPictureBox.TabStop = false;
            // 
            // _SignSmartPropertyGrid
            // 
            this._SignSmartPropertyGrid.BorderStyle = BorderStyle.None;
            this._SignSmartPropertyGrid.DisabledForeColor = Color.RoyalBlue;
            this._SignSmartPropertyGrid.Dock = DockStyle.Fill;
            this._SignSmartPropertyGrid.GridColor = Color.LightSteelBlue;
            this._SignSmartPropertyGrid.LabelColumnWidthRatio = 0.42D;
            this._SignSmartPropertyGrid.Location = new Point(3, 22);
            this._SignSmartPropertyGrid.MinimumSize = new Size(275, 200);
            this._SignSmartPropertyGrid.Name = "_SignSmartPropertyGrid";
            this._SignSmartPropertyGrid.PropertyLabelBackColor = SystemColors.Window;
            this._SignSmartPropertyGrid.PropertyValueBackColor = SystemColors.Window;
            this._SignSmartPropertyGrid.SelectedNotFocusedBackColor = Color.LightSteelBlue;
            this._SignSmartPropertyGrid.Size = new Size(574, 232);
            this._SignSmartPropertyGrid.TabIndex = 1;
            this._SignSmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this._AddSignButton);
            this.flowLayoutPanel1.Controls.Add(this._LoadImageButton);
            this.flowLayoutPanel1.Controls.Add(this._ClearImageButton);
            this.flowLayoutPanel1.Controls.Add(this._SaveImageButton);
            this.flowLayoutPanel1.Controls.Add(this._SaveEditButton);
            this.flowLayoutPanel1.Controls.Add(this._DeleteSignButton);
            this.flowLayoutPanel1.Location = new Point(3, 260);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(423, 35);
            this.flowLayoutPanel1.TabIndex = 44;
            // 
            // _AddSignButton
            // 
            this._AddSignButton.Anchor = AnchorStyles.None;
            this._AddSignButton.AutoSize = true;
            this._AddSignButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._AddSignButton.Location = new Point(3, 3);
            this._AddSignButton.Name = "_AddSignButton";
            this._AddSignButton.Padding = new Padding(3, 3, 3, 3);
            this._AddSignButton.Size = new Size(42, 29);
            this._AddSignButton.TabIndex = 0;
            this._AddSignButton.Text = "Add";
            this._AddSignButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._AddSignButton.UseVisualStyleBackColor = true;
            this._AddSignButton.Click += new EventHandler(this._AddSignButton_Click);
            // 
            // _LoadImageButton
            // 
            this._LoadImageButton.AccessibleRole = AccessibleRole.None;
            this._LoadImageButton.Anchor = AnchorStyles.None;
            this._LoadImageButton.AutoSize = true;
            this._LoadImageButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._LoadImageButton.Location = new Point(51, 3);
            this._LoadImageButton.Name = "_LoadImageButton";
            this._LoadImageButton.Padding = new Padding(3, 3, 3, 3);
            this._LoadImageButton.Size = new Size(79, 29);
            this._LoadImageButton.TabIndex = 0;
            this._LoadImageButton.Text = "Load Image";
            this._LoadImageButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._LoadImageButton.UseVisualStyleBackColor = true;
            this._LoadImageButton.Click += new EventHandler(this._LoadImageButton_Click);
            // 
            // _ClearImageButton
            // 
            this._ClearImageButton.Anchor = AnchorStyles.None;
            this._ClearImageButton.AutoSize = true;
            this._ClearImageButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._ClearImageButton.Location = new Point(136, 3);
            this._ClearImageButton.Name = "_ClearImageButton";
            this._ClearImageButton.Padding = new Padding(3, 3, 3, 3);
            this._ClearImageButton.Size = new Size(79, 29);
            this._ClearImageButton.TabIndex = 1;
            this._ClearImageButton.Text = "Clear Image";
            this._ClearImageButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._ClearImageButton.UseVisualStyleBackColor = true;
            this._ClearImageButton.Click += new EventHandler(this._ClearImageButton_Click);
            // 
            // _SaveImageButton
            // 
            this._SaveImageButton.Anchor = AnchorStyles.None;
            this._SaveImageButton.AutoSize = true;
            this._SaveImageButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._SaveImageButton.Location = new Point(221, 3);
            this._SaveImageButton.Name = "_SaveImageButton";
            this._SaveImageButton.Padding = new Padding(3, 3, 3, 3);
            this._SaveImageButton.Size = new Size(85, 29);
            this._SaveImageButton.TabIndex = 2;
            this._SaveImageButton.Text = "Export Image";
            this._SaveImageButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._SaveImageButton.UseVisualStyleBackColor = true;
            this._SaveImageButton.Click += new EventHandler(this._SaveImageButton_Click);
            // 
            // _SaveEditButton
            // 
            this._SaveEditButton.AccessibleRole = AccessibleRole.None;
            this._SaveEditButton.Anchor = AnchorStyles.None;
            this._SaveEditButton.AutoSize = true;
            this._SaveEditButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._SaveEditButton.Location = new Point(312, 3);
            this._SaveEditButton.Name = "_SaveEditButton";
            this._SaveEditButton.Padding = new Padding(3, 3, 3, 3);
            this._SaveEditButton.Size = new Size(48, 29);
            this._SaveEditButton.TabIndex = 1;
            this._SaveEditButton.Text = "Save";
            this._SaveEditButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._SaveEditButton.UseVisualStyleBackColor = true;
            this._SaveEditButton.Click += new EventHandler(this._SaveEditButton_Click);
            // 
            // _DeleteSignButton
            // 
            this._DeleteSignButton.Anchor = AnchorStyles.None;
            this._DeleteSignButton.AutoSize = true;
            this._DeleteSignButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._DeleteSignButton.Location = new Point(366, 3);
            this._DeleteSignButton.Name = "_DeleteSignButton";
            this._DeleteSignButton.Padding = new Padding(3, 3, 3, 3);
            this._DeleteSignButton.Size = new Size(54, 29);
            this._DeleteSignButton.TabIndex = 2;
            this._DeleteSignButton.Text = "Delete";
            this._DeleteSignButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._DeleteSignButton.UseVisualStyleBackColor = true;
            this._DeleteSignButton.Click += new EventHandler(this._DeleteSignButton_Click);
            // 
            // _SignDataGridView
            // 
            this._SignDataGridView.AllowUserToAddRows = false;
            this._SignDataGridView.AllowUserToDeleteRows = false;
            alternatingRowStyle.BackColor = Color.White;
            this._SignDataGridView.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
            this._SignDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._SignDataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            this._SignDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._SignDataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this._ImageColumn,
                this._MUTCDTextboxColumn,
                this._DescriptionTextboxColumn,
                this._FunctionTextboxColumn,
                this._TypeTextboxColumn});
            this._SignDataGridView.Dock = DockStyle.Fill;
            this._SignDataGridView.Location = new Point(3, 91);
            this._SignDataGridView.MultiSelect = false;
            this._SignDataGridView.Name = "_SignDataGridView";
            this._SignDataGridView.ReadOnly = true;
            this._SignDataGridView.RowHeadersVisible = false;
            this._SignDataGridView.RowHeadersWidth = 4;
            this._SignDataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._SignDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this._SignDataGridView.Size = new Size(386, 418);
            this._SignDataGridView.StandardTab = true;
            this._SignDataGridView.TabIndex = 0;
            this._SignDataGridView.DoubleClick += new EventHandler(this._SignDataGridView_DoubleClick);
            this._SignDataGridView.MouseDown += new MouseEventHandler(this._SignDataGridView_MouseDown);
            // 
            // _ImageColumn
            // 
            this._ImageColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this._ImageColumn.DataPropertyName = "DisplayImage";
            this._ImageColumn.HeaderText = "Image";
            this._ImageColumn.ImageLayout = DataGridViewImageCellLayout.Zoom;
            this._ImageColumn.Name = "_ImageColumn";
            this._ImageColumn.ReadOnly = true;
            this._ImageColumn.Resizable = DataGridViewTriState.False;
            this._ImageColumn.Width = 42;
            // 
            // _MUTCDTextboxColumn
            // 
            this._MUTCDTextboxColumn.DataPropertyName = "MUTCDCode";
            this._MUTCDTextboxColumn.HeaderText = "MUTCD";
            this._MUTCDTextboxColumn.Name = "_MUTCDTextboxColumn";
            this._MUTCDTextboxColumn.ReadOnly = true;
            this._MUTCDTextboxColumn.Width = 71;
            // 
            // _DescriptionTextboxColumn
            // 
            this._DescriptionTextboxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this._DescriptionTextboxColumn.DataPropertyName = "MUTCDDescription";
            this._DescriptionTextboxColumn.HeaderText = "Description";
            this._DescriptionTextboxColumn.MinimumWidth = 100;
            this._DescriptionTextboxColumn.Name = "_DescriptionTextboxColumn";
            this._DescriptionTextboxColumn.ReadOnly = true;
            // 
            // _FunctionTextboxColumn
            // 
            this._FunctionTextboxColumn.HeaderText = "Function";
            this._FunctionTextboxColumn.Name = "_FunctionTextboxColumn";
            this._FunctionTextboxColumn.ReadOnly = true;
            this._FunctionTextboxColumn.Visible = false;
            this._FunctionTextboxColumn.Width = 87;
            // 
            // _TypeTextboxColumn
            // 
            this._TypeTextboxColumn.HeaderText = "Type";
            this._TypeTextboxColumn.Name = "_TypeTextboxColumn";
            this._TypeTextboxColumn.ReadOnly = true;
            this._TypeTextboxColumn.Visible = false;
            this._TypeTextboxColumn.Width = 62;
            // 
            // SignLibraryForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(980, 578);
            this.Controls.Add(this._RootTableLayoutPanel);
            this.Icon = Sign.Properties.Resources.sign_module_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(711, 537);
            this.Name = "SignLibraryForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Sign Library";
            this.FormClosing += new FormClosingEventHandler(this.SignLibraryForm_FormClosing);
            this.Load += new EventHandler(this.SignLibraryForm_Load);
            this.Shown += new EventHandler(this.SignLibraryForm_Shown);
            this._RootTableLayoutPanel.ResumeLayout(false);
            this._RootTableLayoutPanel.PerformLayout();
            this._FilterForLooksPanel.ResumeLayout(false);
            this._FilterForLooksPanel.PerformLayout();
            this._FilterTableLayoutPanel.ResumeLayout(false);
            this._FilterTableLayoutPanel.PerformLayout();
            this._SignEditForLooksPanel.ResumeLayout(false);
            this._SignEditForLooksPanel.PerformLayout();
            this._EditTableLayoutPanel.ResumeLayout(false);
            this._EditTableLayoutPanel.PerformLayout();
            ((ISupportInitialize)(this._BigSignPictureBox)).EndInit();
            ((ISupportInitialize)(this._SignSmartPropertyGrid)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this._SignDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
