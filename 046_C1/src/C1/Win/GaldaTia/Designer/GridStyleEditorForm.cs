/*
 * Modal style editor for a grid's GridStyleCollection that changes the styles in place while it is
 * open. The constructor takes a snapshot of every style before any edit: its name, its serialized
 * body and one image. The list view mirrors the collection position for position. The property
 * grid, the name label and the sample label follow the selected style. Toolbar buttons add copies
 * of the current style or remove custom styles, and the count of custom styles decides which
 * buttons are enabled. OK keeps the edits, while Cancel or a title-bar close removes styles added
 * in this session and rebuilds every style from the snapshot.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.GaldaTia.Design;

using System.ComponentModel;
using System.Collections;

namespace C1.Win.GaldaTia.Designer
{
	/// <summary>
	/// Summary description for GridStyleEditorForm.
	/// </summary>
	/// <exclude>
	/// Excluded from the documentation.
	/// </exclude>
	internal class GridStyleEditorForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ToolStrip tb;
		private System.Windows.Forms.GroupBox gBox;
		private System.Windows.Forms.Label lblStyleName;
		/// <summary>
		/// Number of non-built-in styles now in the collection; it is set in Load and adjusted on
		/// add and remove, enables the Clear button and seeds the number tried for a new style's
		/// name.
		/// </summary>
		private int m_nCustomCount = 0;
		/// <summary>
		/// Style selected in the list view, bound to the property grid and copied when a new style
		/// is added.
		/// </summary>
		private Style m_styleCurrent = null;
		private string m_stylesUndo = string.Empty;
		// set once the OK or Cancel handler has run
		private bool m_bClosedByButton;

		/// <summary>
		/// Snapshot of one style taken when the form opens, which Cancel uses to restore it.
		/// </summary>
		private struct KeepStyle
		{			
			internal Image m_img;
			internal Style m_style;
			internal string m_sName;
			/// <summary>
			/// The style's settings serialized by ContextWrapper.BuildString, later reapplied with
			/// populateStyle.
			/// </summary>
			internal string m_sBody;
			/// <summary>
			/// At most one image is kept; a background image takes precedence, so a style with both
			/// keeps only the background one.
			/// </summary>
			internal StyleImageEnum m_StyleImage;
		};

        private enum StyleImageEnum
		{			
			None = 0,
			Background = 1,
			Foreground = 2
		};
		
		/// <summary>
		/// Indexed by each style's position in the collection at open time.
		/// </summary>
		private GridStyleEditorForm.KeepStyle[] m_aKeepStyles;
		private GridStyleCollection m_styles;

	    /// <summary>
	    /// Names of the custom styles that already existed when the form opened; Cancel removes any
	    /// custom style whose name is not here.
	    /// </summary>
	    private Hashtable _userCreatedStyles = new Hashtable();
		
		private System.Windows.Forms.ImageList itb;
		private System.Windows.Forms.ToolStripButton tbCategorized;
		private System.Windows.Forms.ToolStripButton tbHelp;
		private System.Windows.Forms.ToolStripSeparator tbSep;
		private System.Windows.Forms.ToolStripButton tbAdd;
		private System.Windows.Forms.ToolStripButton tbClear;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PropertyGrid ppg;
		private System.Windows.Forms.ToolStripButton tbDelete;
		private System.Windows.Forms.Label lblTextSample;
		private System.Windows.Forms.ListView lvStyles;

		public GridStyleEditorForm(GridStyleCollection styles)
		{		
			InitializeComponent();			

            C1.Win.Localization.StringsManager.LocalizeControl(typeof(C1.Win.GaldaTia.Localization.DesignStrings), this, typeof(GridStyleEditorForm));
							
			m_styles = styles;
            // Wraps the frame's style map so each style's store can be turned into a snapshot
            // string.
            ContextWrapper ctxWrapper = new ContextWrapper(styles.frame.styleMap);

			m_aKeepStyles = new KeepStyle[styles.Count];

			Style style;
			int nIndex = 0;
			foreach(Style tmp in styles)
			{
				style = tmp;
				if (!style.isBuiltIn)
				{
					_userCreatedStyles.Add(style.Name, style);
				}

				// The snapshot slot is the style's collection index, so the array lines up with
				// the collection as it was at open time.
				nIndex = m_styles.IndexOf(style);
				m_aKeepStyles[nIndex].m_style = style;
				m_aKeepStyles[nIndex].m_sName = style.Name;
				m_aKeepStyles[nIndex].m_sBody = ctxWrapper.BuildString(style.store);				
				m_aKeepStyles[nIndex].m_StyleImage = StyleImageEnum.None;
				if (style.BackgroundImage != null)
				{
					m_aKeepStyles[nIndex].m_StyleImage = StyleImageEnum.Background;					
					m_aKeepStyles[nIndex].m_img = style.BackgroundImage;
				}
				else if (style.ForegroundImage != null)
				{
					m_aKeepStyles[nIndex].m_StyleImage = StyleImageEnum.Foreground;
					m_aKeepStyles[nIndex].m_img = style.ForegroundImage;
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{					
			base.Dispose( disposing );		
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GridStyleEditorForm));
            this.gBox = new System.Windows.Forms.GroupBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tb = new System.Windows.Forms.ToolStrip();
            this.lblStyleName = new System.Windows.Forms.Label();
            this.ppg = new System.Windows.Forms.PropertyGrid();
            this.panel = new System.Windows.Forms.Panel();
            this.tbCategorized = new System.Windows.Forms.ToolStripButton();
            this.tbHelp = new System.Windows.Forms.ToolStripButton();
            this.tbSep = new System.Windows.Forms.ToolStripSeparator();
            this.tbAdd = new System.Windows.Forms.ToolStripButton();
            this.tbDelete = new System.Windows.Forms.ToolStripButton();
            this.tbClear = new System.Windows.Forms.ToolStripButton();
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
            this.lblStyleName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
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
            this.tb.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                                                this.tbCategorized,
                                                                                this.tbHelp,
                                                                                this.tbSep,
                                                                                this.tbAdd,
                                                                                this.tbDelete,
                                                                                this.tbClear});
            this.tb.Size = new System.Drawing.Size(22, 22);
            this.tb.ImageList = this.itb;
            this.tb.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tb.Name = "tb";
            this.tb.ShowItemToolTips = true;
            this.tb.Size = new System.Drawing.Size(534, 25);
            this.tb.TabIndex = 8;
            this.tb.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolBar_ButtonClick);
            // 
            // tbCategorized
            // 
            this.tbCategorized.ImageIndex = 1;
            this.tbCategorized.CheckOnClick = true;
            this.tbCategorized.ToolTipText = "Properties by category";
            // 
            // tbHelp
            // 
            this.tbHelp.ImageIndex = 5;
            this.tbHelp.Checked = true;
            this.tbHelp.CheckOnClick = true;
            this.tbHelp.ToolTipText = "Help show";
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
            this.lvStyles.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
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
            this.Text = "GaldaTia Style Editor";
            this.Load += new System.EventHandler(this.GridStyleEditorForm_Load);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

		/// <summary>
		/// Fills the list in collection order so item index equals style index, which selection,
		/// renaming and removal depend on; built-in styles get image 0 and custom ones image 3.
		/// </summary>
		private void GridStyleEditorForm_Load(object sender, System.EventArgs e)
		{
			Style style;
			int nIndex;
			System.Windows.Forms.ListViewItem item;

			m_nCustomCount = 0;
			lvStyles.Items.Clear();
			for (int x = 0; x < (int)m_styles.Count; x++)
			{
				nIndex = 0;
				style = (Style)m_styles[x];
				if (!style.isBuiltIn)
				{
					nIndex = 3;
					m_nCustomCount++;
				}
				item = new System.Windows.Forms.ListViewItem(style.Name, nIndex);
				lvStyles.Items.Add(item);
			}

			lvStyles.Items[0].Selected = true;
			m_styleCurrent = (Style)m_styles[0];
			EnabledButtons();			
		}
		
		private void lvStyles_SelChange(object sender, System.EventArgs e)
		{
			// The event can fire with nothing selected; that pass is ignored so the previous style
			// stays current.
			if (lvStyles.SelectedItems.Count == 0)
				return;

			int nIndex;
			m_styleCurrent = null;
			if (lvStyles.SelectedItems.Count == 1)
			{
				// List and collection indexes match, so the item index picks the style directly.
				nIndex = lvStyles.SelectedItems[0].Index;								
				m_styleCurrent = (Style)m_styles[nIndex];
			}

			UpdateSelection();
			if (m_styleCurrent != null)
				EnabledButtons();
		}
		
		/// <summary>
		/// Delete is enabled only when the current style is custom; Clear is enabled whenever at
		/// least one custom style exists.
		/// </summary>
		private void EnabledButtons()
		{
			bool bEnabled = !m_styleCurrent.isBuiltIn;
			tbDelete.Enabled = bEnabled;
			bEnabled = m_nCustomCount > 0;
			tbClear.Enabled = bEnabled;
		}
	
		private void UpdateSelection()
		{
			int nIndex = 0;

			// Binding the Style object itself lets the property grid edit it directly.
			ppg.SelectedObject = m_styleCurrent;
			lblStyleName.Text = (m_styleCurrent != null ? m_styleCurrent.Name : "");
			if (m_styleCurrent != null)
			{
				nIndex = m_styles.IndexOf(m_styleCurrent);				
				lblTextSample.Invalidate();
			}
		}

		/// <summary>
		/// After any toolbar action the view, button states and property grid are refreshed, since
		/// an add or removal may have changed the current style or the collection.
		/// </summary>
		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
		{
			HandleButton(e.ClickedItem);
			UpdateSelection();
			EnabledButtons();
			ppg.Refresh();
		}

		private void HandleButton(ToolStripItem item)
		{
			ToolStripButton tbButtonPressed=item as ToolStripButton; 
			if (tbButtonPressed != null)
			{
				if (tbButtonPressed == tbCategorized)
				{
					// These buttons check themselves on click, so Checked already holds the new
					// setting here.
					ppg.PropertySort = (tbButtonPressed.Checked ? PropertySort.Categorized : PropertySort.Alphabetical);
				}
                
				else if (tbButtonPressed == tbHelp)
				{
					ppg.HelpVisible = tbButtonPressed.Checked;
				}
                
				else if (tbButtonPressed == tbAdd)
				{
					// Check for unique name.
					int nCustomCount = m_nCustomCount;
					// The new style starts as a copy of the current one.
					Style style = new Style(m_styleCurrent);
					while (true)
					{
						try
						{
							// Names are tried from one past the custom count upward until Add
							// accepts one, and a throw from Add moves on to the next number; with
							// two custom styles the first try ends in 3, then 4 if that name is
							// taken.
							style.Name = C1.Win.GaldaTia.Localization.DesignStrings.CustomStyle + " " + (++nCustomCount);
							m_styles.Add(style);							
						}
						catch
						{
							continue;
						}
						break;
					}

					// Appended at the end with the custom image 3 to stay aligned with the
					// collection.
					ListViewItem styleItem = new System.Windows.Forms.ListViewItem(style.Name, 3);
					lvStyles.Items.Add(styleItem);
					m_nCustomCount++;
				}
                
				else if (tbButtonPressed == tbDelete)
				{
					// Passing a style removes only that style; passing null removes every custom
					// style.
					ClearStyle(m_styleCurrent);
				}
                
				else if (tbButtonPressed == tbClear)
				{
					ClearStyle(null);
				}
			}		
		}
		/// <summary>
		/// Walks from the end and stops at the first built-in style, relying on custom styles
		/// sitting after all built-in ones, and removes those whose names were not present at open.
		/// </summary>
		private void ClearNewStyles()
		{
			Style style;

			for (int x = m_styles.Count-1; x >= 0; x--)
			{
				style = (Style)m_styles[x];
				if (style.isBuiltIn) break;
				if (!_userCreatedStyles.Contains(style.Name))
					ClearStyle(style);
			}
		}
		private void ClearStyle(Style style)
		{
			Style tmp = null;
			// Iterating backward keeps removals from shifting indexes still to be visited; the
			// walk ends at the first built-in style, so built-in styles are never removed.
			for (int x = m_styles.Count-1; x >= 0; x--)
			{
				tmp = (Style)m_styles[x];
				if (tmp.isBuiltIn)
					break;

				if (style == null || tmp == style)
				{
					m_nCustomCount--;					

					try
					{
						// If the collection's own RemoveAt throws, the removal is retried through
						// the CollectionBase base class.
						m_styles.RemoveAt(x);
					}
					catch
					{
						((System.Collections.CollectionBase)m_styles).RemoveAt(x);
					}

					if (lvStyles != null)
					{
						// The list item at the same index goes too, and the item before it is
						// selected.
						lvStyles.Items.RemoveAt(x);
						lvStyles.Items[x - 1].Selected = true;
					}

					// When the removed style was current, the style before it becomes current.
					if (style == m_styleCurrent)
						m_styleCurrent = (Style)m_styles[x - 1];
				}

			}
		}

		/// <summary>
		/// Shared by OK and Cancel, and called from OnClosing for a title-bar close.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Set first so that the Close below, which runs OnClosing, does not roll back a second
			// time.
			m_bClosedByButton = true;
			if (sender == btnCancel)
			{
				DialogResult = DialogResult.Cancel;

				// Clean up any userstyles that may have been added				
				ClearNewStyles();				
				// The owning frame's style map is needed to re-register styles and repopulate them
				// by name.
				C1.Win.GaldaTia.BaseGrid.Frame gridFrame = m_styles[0].ownerFrame;
				ContextWrapper ctx = new ContextWrapper(gridFrame.styleMap);
				// Reset all the styles
				foreach (KeepStyle keep in m_aKeepStyles)
				{					
					// Styles are looked up by the name recorded at open time.
					Style style = m_styles[keep.m_sName];

					// The style may have been removed and we need to add it back.
					if (style == null)
					{
						style = keep.m_style;
						style.Name = keep.m_sName;
						m_styles.Add(style);
						// A re-added style is also registered by name in the style map so
						// populateStyle can fill it.
						ctx.m_ctx.AddStyleWithoutParent(keep.m_sName);						
					}

					if (style.isBuiltIn)
					{
						// Built-in styles are reset before the snapshot body is reapplied.
						style.Reset();						
					}

					// Reapplies the serialized settings taken by the constructor.
					ctx.populateStyle(keep.m_sName, keep.m_sBody);
					
					// The snapshot image is set back on the property it came from.
					if (keep.m_StyleImage != StyleImageEnum.None)
					{
						if (keep.m_StyleImage == StyleImageEnum.Background)						
							style.BackgroundImage = keep.m_img;
						else if (keep.m_StyleImage == StyleImageEnum.Foreground)						
							style.ForegroundImage = keep.m_img;						
					}					
				}
				// Invalidating with true also repaints child controls, so the restored styles
				// show.
				gridFrame.Invalidate(true);
			}
			else
				DialogResult = DialogResult.OK;

			Close();
		}

		// closing from the title bar is treated as Cancel
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			// A close vetoed by another handler is left alone, and a close started by OK or Cancel
			// has already been handled.
			if (!e.Cancel && !m_bClosedByButton)
				btnClose_Click(btnCancel, EventArgs.Empty);
		}

		/// <summary>
		/// Draws a fixed sample text in the current style as a preview.
		/// </summary>
		private void lblTextSample_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (m_styleCurrent != null)
				m_styleCurrent.DrawTextCell(e.Graphics, e.ClipRectangle, "ABCYXZ abcxyz");
		}

		private void ppg_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
			if (m_styleCurrent != null)
            {
                // Alpha values outside 0 to 255 are clamped: entering 300 stores 255, and entering
                // -5 stores 0.
                if (e.ChangedItem.Label == "Alpha")
                {
                    int val = (int)e.ChangedItem.Value;
                    if (val > 255)
                    {
                        m_styleCurrent.Alpha = 255;
                        ppg.Invalidate();
                    }
                    if (val < 0)
                    {
                        m_styleCurrent.Alpha = 0;
                        ppg.Invalidate();
                    }
                }

				// A differing label means Name was edited, so the label and the list item at the
				// style's index are renamed to match.
				if (m_styleCurrent.Name != lblStyleName.Text)
				{
					lblStyleName.Text = m_styleCurrent.Name;					
					int nIndex = m_styles.IndexOf(m_styleCurrent);
					lvStyles.Items[nIndex].Text = m_styleCurrent.Name;
				}

				lblTextSample.Invalidate();
			}
		}		
	}
}
