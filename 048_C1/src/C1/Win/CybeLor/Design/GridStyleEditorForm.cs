/*
 * Implements a modal dialog for browsing, adding, deleting and editing the styles of a
 * GridStyleCollection, with Cancel undoing everything. The constructor snapshots each style into
 * m_aKeepStyles: its name, an attribute string built by ContextWrapper, and one image. It also
 * records which custom styles already existed. Load fills the list view in collection order, so
 * list indexes and collection indexes line up, and the selected style drives the PropertyGrid and
 * the painted sample. Cancel, or a title-bar close, removes styles added in the session and
 * replays the snapshot.
 */
using System;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace C1.Win.CybeLor.Design
{
    internal class GridStyleEditorForm : System.Windows.Forms.Form
	{
        private Panel panel;
        private Button btnOK;
        private Button btnCancel;
        private ToolBar tb;
        private Label lblStyleName;
        private System.Windows.Forms.GroupBox gBox;

		// number of the custom styles
		private int m_nCustomCount;
		// current style
        private Style m_styleCurrent;
		// keep all the styles incase the user cancels
		private KeepStyle[] m_aKeepStyles;
		// all the styles available to this form (same object as is passed in contructor)
        private GridStyleCollection m_styles;
        private string m_stylesUndo = string.Empty;
        // set once the OK or Cancel handler has run
        private bool m_bClosedByButton;
        private ImageList itb;
        private ToolBarButton tbCategorized;
        private ToolBarButton tbHelp;
        private ToolBarButton tbSep;
        private ToolBarButton tbAdd;
        private ToolBarButton tbClear;
        private System.ComponentModel.IContainer components;
        private PropertyGrid ppg;
        private ToolBarButton tbDelete;
        private Label lblTextSample;
        private ListView lvStyles;

        /// <summary>
        /// Names of the non-built-in styles present when the form opened; ClearNewStyles keeps
        /// these and removes only styles added afterwards.
        /// </summary>
        private Hashtable _userCreatedStyles = new Hashtable();

        /// <summary>
        /// Snapshot of one style taken in the constructor and replayed by the Cancel path.
        /// </summary>
        struct KeepStyle
		{
			// background image
			internal Image m_img;
			// current style so we can return to it
            internal Style m_style;
			// style name
			internal string m_sName;
			// style definition
			internal string m_sBody;
			// style type
            internal StyleImageEnum m_StyleImage;
		}

        /// <summary>
        /// Tells which image, if any, m_img holds for the snapshot.
        /// </summary>
        enum StyleImageEnum
		{
			None = 0,
			Background = 1,
			Foreground = 2,
		}

        /// <summary>
        /// The collection is edited in place, so the snapshot taken here is the only thing Cancel
        /// can restore from.
        /// </summary>
        public GridStyleEditorForm(GridStyleCollection styles)
		{
			InitializeComponent();

            C1.Win.Localization.StringsManager.LocalizeControl(typeof(Localization.DesignStrings), this, typeof(C1.Win.CybeLor.Design.GridStyleEditorForm));

			m_styles = styles;

			// initialize arrays with all styles from grid
            ContextWrapper wrapper = new ContextWrapper(styles.frame.StyleTable);

			// One snapshot slot per style, sized to the collection at open time.
			m_aKeepStyles = new KeepStyle[styles.Count];
            foreach (Style style in styles)
			{
                if (!style.isBuiltIn)
                {
                    // Hashtable.Add throws on a duplicate key, so this expects custom style names
                    // to be unique.
                    _userCreatedStyles.Add(style.Name, style);
                }

				// IndexOf gives the slot, so m_aKeepStyles[i] describes m_styles[i] as it was at
				// open time.
				int i = m_styles.IndexOf(style);

				// save style
				m_aKeepStyles[i].m_style = style;
				// keep name
				m_aKeepStyles[i].m_sName = style.Name;
				// create string that defines style attributes
				m_aKeepStyles[i].m_sBody = wrapper.buildString(style.data);

				// initialize image keeps
				m_aKeepStyles[i].m_StyleImage = StyleImageEnum.None;

				// Background takes precedence: a style with both images keeps only its background
				// image in the snapshot.
				if (style.BackgroundImage != null)
				{
					m_aKeepStyles[i].m_StyleImage = StyleImageEnum.Background;
					m_aKeepStyles[i].m_img = style.BackgroundImage;
				}
				else if (style.ForegroundImage != null)
				{
					m_aKeepStyles[i].m_StyleImage = StyleImageEnum.Foreground;
					m_aKeepStyles[i].m_img = style.ForegroundImage;
				}
			}
        }

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
        }

		/// <summary>
		/// Both OK and Cancel are wired to btnClose_Click, which tells them apart by sender; the
		/// list view and toolbar share the itb image list.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(C1.Win.CybeLor.Design.GridStyleEditorForm));
            this.gBox = new System.Windows.Forms.GroupBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tb = new System.Windows.Forms.ToolBar();
            this.lblStyleName = new System.Windows.Forms.Label();
            this.ppg = new System.Windows.Forms.PropertyGrid();
            this.panel = new System.Windows.Forms.Panel();
            this.tbCategorized = new System.Windows.Forms.ToolBarButton();
            this.tbHelp = new System.Windows.Forms.ToolBarButton();
            this.tbSep = new System.Windows.Forms.ToolBarButton();
            this.tbAdd = new System.Windows.Forms.ToolBarButton();
            this.tbDelete = new System.Windows.Forms.ToolBarButton();
            this.tbClear = new System.Windows.Forms.ToolBarButton();
            this.itb = new System.Windows.Forms.ImageList(this.components);
            this.lvStyles = new System.Windows.Forms.ListView();
            this.lblTextSample = new System.Windows.Forms.Label();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // gBox
            // 
            this.gBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gBox.Location = new System.Drawing.Point(0, 371);
            this.gBox.Name = "gBox";
            this.gBox.Size = new System.Drawing.Size(534, 2);
            this.gBox.TabIndex = 1;
            this.gBox.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOK.Location = new System.Drawing.Point(321, 4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(97, 24);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblStyleName
            // 
            this.lblStyleName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblStyleName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStyleName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblStyleName.Location = new System.Drawing.Point(236, 32);
            this.lblStyleName.Name = "lblStyleName";
            this.lblStyleName.Size = new System.Drawing.Size(292, 19);
            this.lblStyleName.TabIndex = 7;
            this.lblStyleName.Text = "Current Style";
            // 
            // ppg
            // 
            this.ppg.CommandsVisibleIfAvailable = true;
            this.ppg.LargeButtons = false;
            this.ppg.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.ppg.Location = new System.Drawing.Point(224, 52);
            this.ppg.Name = "ppg";
            this.ppg.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this.ppg.Size = new System.Drawing.Size(308, 312);
            this.ppg.TabIndex = 6;
            this.ppg.Text = "PropertyGrid";
            this.ppg.ToolbarVisible = false;
            this.ppg.ViewBackColor = System.Drawing.SystemColors.Window;
            this.ppg.ViewForeColor = System.Drawing.SystemColors.WindowText;
            this.ppg.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.ppg_PropertyValueChanged);
            // 
            // panel
            // 
            this.panel.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.btnOK,
																					this.btnCancel});
            this.panel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel.Location = new System.Drawing.Point(0, 373);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(534, 32);
            this.panel.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(424, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(98, 24);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tb
            // 
            this.tb.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.tb.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                  this.tbCategorized,
                                                                                  this.tbHelp,
                                                                                  this.tbSep,
                                                                                  this.tbAdd,
                                                                                  this.tbDelete,
                                                                                  this.tbClear});
            this.tb.ButtonSize = new System.Drawing.Size(22, 22);
            this.tb.DropDownArrows = true;
            this.tb.ImageList = this.itb;
            this.tb.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tb.Name = "tb";
            this.tb.ShowToolTips = true;
            this.tb.Size = new System.Drawing.Size(534, 25);
            this.tb.TabIndex = 8;
            this.tb.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            // 
            // tbCategorized
            // 
            this.tbCategorized.ImageIndex = 1;
            this.tbCategorized.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.tbCategorized.ToolTipText = "Properties by category";
            // 
            // tbHelp
            // 
            this.tbHelp.ImageIndex = 5;
            this.tbHelp.Pushed = true;
            this.tbHelp.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this.tbHelp.ToolTipText = "Help show";
            // 
            // tbSep
            // 
            this.tbSep.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // tbAdd
            // 
            this.tbAdd.ImageIndex = 3;
            this.tbAdd.ToolTipText = "Add custom style";
            // 
            // tbDelete
            // 
            this.tbDelete.ImageIndex = 4;
            this.tbDelete.ToolTipText = "Delete custom style";
            // 
            // tbClear
            // 
            this.tbClear.ImageIndex = 2;
            this.tbClear.ToolTipText = "Clear all custom styles";
            // 
            // itb
            // 
            this.itb.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.itb.ImageSize = new System.Drawing.Size(16, 16);
            this.itb.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("itb.ImageStream")));
            this.itb.TransparentColor = System.Drawing.Color.Silver;
            // 
            // lvStyles
            // 
            this.lvStyles.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lvStyles.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvStyles.FullRowSelect = true;
            this.lvStyles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvStyles.LabelEdit = true;
            this.lvStyles.Location = new System.Drawing.Point(0, 28);
            this.lvStyles.MultiSelect = false;
            this.lvStyles.Name = "lvStyles";
            this.lvStyles.Size = new System.Drawing.Size(220, 284);
            this.lvStyles.SmallImageList = this.itb;
            this.lvStyles.StateImageList = this.itb;
            this.lvStyles.TabIndex = 9;
            this.lvStyles.View = System.Windows.Forms.View.List;
            this.lvStyles.SelectedIndexChanged += new System.EventHandler(this.lvStyles_SelChange);
            // 
            // lblTextSample
            // 
            this.lblTextSample.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTextSample.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTextSample.Location = new System.Drawing.Point(4, 316);
            this.lblTextSample.Name = "lblTextSample";
            this.lblTextSample.Size = new System.Drawing.Size(216, 48);
            this.lblTextSample.TabIndex = 13;
            this.lblTextSample.Paint += new System.Windows.Forms.PaintEventHandler(this.lblTextSample_Paint);
            // 
            // GridStyleEditorForm
            // 
            this.ClientSize = new System.Drawing.Size(534, 405);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.lblTextSample,
                                                                          this.lvStyles,
                                                                          this.tb,
                                                                          this.lblStyleName,
                                                                          this.ppg,
                                                                          this.gBox,
                                                                          this.panel});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GridStyleEditorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CybeLor Style Editor";
            this.Load += new System.EventHandler(this.GridStyleEditorForm_Load);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		// on load, initialize the list and get owner's attributes
		private void GridStyleEditorForm_Load(object sender, System.EventArgs e)
		{
            // populate the style name selection listbox
			m_nCustomCount = 0;
			// Cleared so a reload does not duplicate entries; the loop then adds one item per
			// style in collection order.
			lvStyles.Items.Clear();

            for (int i = 0; i < m_styles.Count; i++)
			{
				int nImage = 0;
                Style style = m_styles[i];

                if (!style.isBuiltIn)
				{
					// Image 3 is also the Add button's icon and marks custom styles; built-in
					// styles get image 0.
					nImage = 3;
					m_nCustomCount++;
				}

                ListViewItem item = new ListViewItem(style.Name, nImage);

				lvStyles.Items.Add(item);
			}			

			// select the first style to be updated
			lvStyles.Items[0].Selected = true;
			// Needs at least one style in the collection; the first becomes current.
			m_styleCurrent = m_styles[0];

			EnabledButtons();
		}

		// selection changed - update to show new style
		private void lvStyles_SelChange(object sender, System.EventArgs e)
		{
			// Cleared first so that, with nothing selected, the grid and name label go blank.
			m_styleCurrent = null;

			if (lvStyles.SelectedItems.Count == 1) // seems selection is by rows...
			{
				// get actual selection
				int i = lvStyles.SelectedItems[0].Index;
				// The list index doubles as the collection index.
				m_styleCurrent = m_styles[i];
			}

            UpdateSelection();

			// update the delete button - we cannot delete a stock style
			if (m_styleCurrent != null)
			{
				EnabledButtons();
			}
		}

		// enable/disable buttons after selection changes
		private void EnabledButtons()
		{
			bool bEnable;
            // Built-in styles cannot be deleted, so Delete is enabled only while a custom style is
            // selected.
            bEnable = m_styleCurrent != null && !m_styleCurrent.isBuiltIn;
            tbDelete.Enabled = bEnable;
			// the others had better be enabled...
			bEnable = (m_nCustomCount > 0) ? true : false;
			// Clear depends only on the custom count, e.g. with 0 custom styles it is disabled
			// whatever is selected.
			tbClear.Enabled = bEnable;
		}

		// update the Property Grid and text sample 
        private void UpdateSelection()
		{
			// The PropertyGrid edits the collection's style object directly; only the snapshot can
			// undo those edits.
			ppg.SelectedObject = m_styleCurrent;

			lblStyleName.Text = (m_styleCurrent != null) ? m_styleCurrent.Name : "";


            if (m_styleCurrent != null)
            {
                int i = m_styles.IndexOf(m_styleCurrent);
                // Triggers lblTextSample_Paint, which draws with the new current style.
                lblTextSample.Invalidate();
            }
		}

        private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Add, Delete and Clear change the collection and the current style, so selection,
			// button states and the grid are refreshed after every button.
			HandleButton(e.Button);

			// update button enable/disable as well
			UpdateSelection();
			EnabledButtons();
			ppg.Refresh();
		}


		// toggle some buttons and update change buttons and selection
        private void HandleButton(ToolBarButton btn)
		{
			// toggle PropertyGrid property sort
            if (btn == tbCategorized)
            {
                // Pushed gives categorized sorting; released returns to alphabetical.
                ppg.PropertySort = btn.Pushed ? PropertySort.Categorized : PropertySort.Alphabetical;
                return;
            }

			// toggle PropertyGrid help shown
            if (btn == tbHelp)
            {
                ppg.HelpVisible = btn.Pushed;
                return;
            }

			// add a new style and update the UI
            if (btn == tbAdd)
			{				
                // Numbering starts after the current custom count: with 2 custom styles, the first
                // name tried ends in 3.
                int nCount = m_nCustomCount;
				bool done = false;
				// get new name
                Style newStyle = new Style(m_styleCurrent);
				// A failed Add is swallowed and the loop retries with the next number, e.g. if the
				// name ending in 3 is taken, the one ending in 4 is tried.
				do
				{
					try
					{
                        newStyle.Name = Localization.DesignStrings.CustomStyle + " " + (++nCount).ToString();
						// see if exists
                        m_styles.Add(newStyle);
						done = true;
					}
					catch{}
				} while(!done);

				// The new style is appended to both the collection and the list, keeping their
				// indexes aligned.
				ListViewItem lviNew = new ListViewItem(newStyle.Name, 3);
				lvStyles.Items.Add(lviNew);
				// Grows by one however many names were skipped, unlike nCount.
				m_nCustomCount++;					
                return;
			}

			// delete the selected style and update the UI
            if (btn == tbDelete)
			{
				if (m_styleCurrent != null)
					ClearStyle(m_styleCurrent);
                return;
			}

			// delete all custom styles and update the UI
            if (btn == tbClear)
			{
				// Null means every custom style.
				ClearStyle(null);
                return;
			}
		}

        // Clears the styles added during the edition
        private void ClearNewStyles()
        {
            // Walks backward from the end and stops at the first built-in style, so it expects
            // custom styles to follow all built-in ones; removing from the end keeps lower indexes
            // valid.
            for (int i = m_styles.Count; --i >= 0; )
            {
                Style st = m_styles[i];
                if (st.isBuiltIn)
                    break;
                // Styles that existed at open time are left for the snapshot replay; only those
                // added in this session are removed.
                if (!_userCreatedStyles.Contains(st.Name))
                {
                    ClearStyle(st);
                }
            }
        }
		// clear style pass null to clear all
        private void ClearStyle(Style style)
        {
            // Same backward walk as ClearNewStyles; null matches every custom style, otherwise
            // only the given instance.
            for (int i = m_styles.Count; --i >= 0; )
            {
                Style st = m_styles[i];
                if (st.isBuiltIn)
                    break;
                if (style == null || st == style)
                {
                    // reset 
					m_nCustomCount--;
                    // If the collection's own RemoveAt throws, the CollectionBase removal is used
                    // instead.
                    try
                    {
                        m_styles.RemoveAt(i);
                    }
                    catch
                    {
                        ((CollectionBase)m_styles).RemoveAt(i);
                    }
                    if (lvStyles != null)
                    {
                        // Removing at the same index keeps the list aligned with the collection;
                        // the item before it is then selected.
                        lvStyles.Items.RemoveAt(i);
                        lvStyles.Items[i - 1].Selected = true;
                    }
                    // When the passed style was current, the style before it becomes current.
                    if (style == m_styleCurrent)
                        m_styleCurrent = m_styles[i - 1];
                }
            }
        }

        #region Event Routines

		// the only way out
        private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Set before Close so OnClosing does not run the cancel path a second time.
			m_bClosedByButton = true;

			if (sender == btnCancel)
			{
				DialogResult = DialogResult.Cancel;
				// reverse all changes we made
                this.ClearNewStyles();
				// get back the old
                ListBase.Frame f = m_styles[0].frame;
                // Wraps the grid's style table so each style can be rebuilt from its saved
                // attribute string.
                ContextWrapper wrapper = new ContextWrapper(f.StyleTable);

                // for each old style reset to its previous state
                foreach (KeepStyle ks in m_aKeepStyles)
                {
                    // get the style
                    Style style = (Style)m_styles[ks.m_sName];
                    // Null means no style in the collection now has the saved name.
                    if (style == null)
                    {
                        // style was deleted, so re-add
                        style = ks.m_style;
                        // The original object is reused, with its saved name restored, before it
                        // is re-added.
                        style.Name = ks.m_sName;
                        m_styles.Add(style);
                        // this added a mapping to the unique styles list so remove it
                        wrapper.m_ctx.Remove(ks.m_sName);
                    }
                    if (style.isBuiltIn)
                    {
                        // remove all the property values
                        style.Reset();
                    }
                    // set style attributes
                    wrapper.populateStyle(ks.m_sName, ks.m_sBody);
                    // reset any custom images
                    if (ks.m_StyleImage != StyleImageEnum.None)
                    {
                        if (ks.m_StyleImage ==
                            StyleImageEnum.Background)
                        {
                            style.BackgroundImage = ks.m_img;
                        }
                        else
                            if (ks.m_StyleImage == StyleImageEnum.Foreground)
                            {
                                style.ForegroundImage = ks.m_img;
                            }
                    }
                }
                // Repaints the grid frame so the restored styles show.
                f.Invalidate(true);
			}
			else
			{
				DialogResult = DialogResult.OK;
			}
			// Closing raises OnClosing, which sees m_bClosedByButton and does nothing more.
			Close();
		}

		// closing from the title bar is treated as Cancel
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// Runs the cancel path only when the close was not vetoed and neither button ran, e.g.
			// the title-bar close box.
			if (!e.Cancel && !m_bClosedByButton)
			{
				btnClose_Click(btnCancel, EventArgs.Empty);
			}
		}

		// paint the sample
		private void lblTextSample_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (m_styleCurrent != null) 
			{
                // Draws a fixed sample text in the current style over the area being repainted.
                m_styleCurrent.DrawCellDefault(e.Graphics,e.ClipRectangle,"ABCYXZ abcxyz");
			}
		}
		private void ppg_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			if (m_styleCurrent != null)
			{
				// A name change made in the grid is copied to the label and to the list item,
				// found by collection index.
				if (m_styleCurrent.Name != lblStyleName.Text)
				{
					lblStyleName.Text = m_styleCurrent.Name;
                    int styleIndex = m_styles.IndexOf(m_styleCurrent);
					lvStyles.Items[styleIndex].Text = m_styleCurrent.Name;
				}
                // Any property can change the appearance, so the sample is repainted after every
                // edit.
                lblTextSample.Invalidate();
            }
		}
        #endregion Event Routines
	}
}
