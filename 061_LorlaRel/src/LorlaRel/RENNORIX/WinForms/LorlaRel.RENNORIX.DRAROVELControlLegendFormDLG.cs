/*
 * Runs a modal layer-properties dialog with a tree of pages on the left, the chosen editor panel
 * on the right, and a small preview image under the tree. Execute records the viewer and layer,
 * builds both panels and the bottom button row, then shows the form. A one-shot timer adds the
 * per-section tree nodes once the dialog's message loop is running. Section edits go through
 * cLFMVC, whose SectionIndex is shared state: code sets it before the section editor list is
 * built, refreshed or written. The isUpdating flag makes initTree ignore calls while the tree is
 * rebuilt, and Apply and OK wait for pending preview refreshes before writing settings back.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WPF;
using LorlaRel.RENNORIX.PVL;


namespace LorlaRel.RENNORIX.WinForms
{
	/// <summary>
	/// Modal legend dialog built on DRAROVEL_ModalForm, whose btnOK, btnCancel, btnHelp, helpEvent,
	/// ppiFix, lockWindow and unlockWindow are used here.
	/// </summary>
	public class DRAROVEL_ControlLegendForm: DRAROVEL_ModalForm
	{
		#region private

		/// <summary>
		/// Wraps the edited layer. Its SectionIndex selects which section the section editors read,
		/// so it is set before sections.createItems or refreshItems.
		/// </summary>
		internal DRAROVEL_ControlLegendFormMVC cLFMVC;
		/// <summary>
		/// While true, initTree returns at once. This keeps node inserts, removals and the
		/// AfterSelect events they raise from reloading editors in the middle of a rebuild.
		/// </summary>
		internal bool isUpdating;
		/// <summary>
		/// Counts tmrUpdGISTick calls in progress. waitForEverything spins until it is zero.
		/// </summary>
		internal int isPreviewUpdating;
		/// <summary>
		/// Holds the seven button images in the order they are added. Execute passes it with
		/// maliBig to GisScaleImageList, and the buttons draw from maliBig.
		/// </summary>
		internal ImageList maliSmall;
		internal ImageList maliBig;
		internal Panel pnlLeft;
		internal Splitter splitterLeft;
		internal Panel pnlRight;
		internal Panel pnlTop;
		internal Label lblTop;
		/// <summary>
		/// Off-screen viewer that editor panels draw their preview into. tmrUpdGISTick copies its
		/// Bitmap into gisPreviewI.
		/// </summary>
		internal DRAROVEL_ViewerBmp gisPreviewLC;
		/// <summary>
		/// Root node 0 opens the general editor and root node 1 the sections editor. Each child of
		/// root 1 is one section, and its own children are that section's pages.
		/// </summary>
		internal TreeView tvwList;
		internal PictureBox gisPreviewI;
		internal AGIS_FormButton btnListAdd;
		internal AGIS_FormButton btnListDel;
		internal AGIS_FormButton btnListClear;
		internal AGIS_FormButton btnListUp;
		internal AGIS_FormButton btnListDn;
		internal AGIS_FormButton btnListOpen;
		internal AGIS_FormButton btnListSave;
		internal Button btnWizard;
		internal Button btnApply;
		internal Panel pnlButtons1;
		internal Panel pnlButtonsG;
		internal Panel pnlButtons2;
		internal OpenFileDialog dlgOpen;
		internal SaveFileDialog dlgSave;
		/// <summary>
		/// One-shot timer that Execute enables before ShowDialog, so its tick builds the section
		/// nodes after the dialog is on screen.
		/// </summary>
		internal Timer tmrInitDlg;
		/// <summary>
		/// Preview refresh timer. Its tick disables it, so waitForEverything treats "disabled" as
		/// "no refresh pending".
		/// </summary>
		internal Timer tmrUpdGIS;
		/// <summary>
		/// Panel currently shown on the right. initTree hides it before choosing another, so it
		/// must never be null once initRight has run.
		/// </summary>
		internal Panel currentEditor;
		internal Panel pnlGeneral;
		internal Panel pnlSections;

		/// <summary>
		/// Editor panels for the section at cLFMVC.SectionIndex. Item 0 edits the section itself;
		/// later items are the pages whose captions name the tree's page nodes.
		/// </summary>
		internal DRAROVEL_ControlLegendShapeStreamedList sections;
		/// <summary>
		/// Caption of the last page node opened. initTree uses it to open the same page when
		/// another section node is clicked.
		/// </summary>
		internal string selectedPanel;
		/// <summary>
		/// Index of the section last shown by initTree. A value of -1 matches no section.
		/// </summary>
		internal int tmpSec;
		internal DRAROVEL_ControlLegend legend;
		/// <summary>
		/// Taken from the layer in Execute. Exactly one of ViewerParent and ViewerParentWpf is
		/// assigned there, and initLeft copies its renderer and colour.
		/// </summary>
		internal IGIS_Viewer viewer;
		internal DRAROVEL_ViewerWnd ViewerParent;
		internal LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd ViewerParentWpf;

		/// <summary>
		/// Called from initControls. Fuchsia is the transparent key for every image, and the Add
		/// order must stay aligned with DRAROVEL_LegendFormImages, whose values the buttons use as
		/// ImageIndex.
		/// </summary>
		internal void createImageLists()
		{
			maliBig = new ImageList();
			maliSmall = new ImageList();


			maliSmall.Images.Add(new Bitmap(LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_LEGENDFORMIMAGE_ADD), System.Drawing.Color.Fuchsia);
			maliSmall.Images.Add(new Bitmap(LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_LEGENDFORMIMAGE_CLEAR), System.Drawing.Color.Fuchsia);
			maliSmall.Images.Add(new Bitmap(LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_LEGENDFORMIMAGE_DELETE), System.Drawing.Color.Fuchsia);
			maliSmall.Images.Add(new Bitmap(LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_LEGENDIMAGE_BTNDN), System.Drawing.Color.Fuchsia);
			maliSmall.Images.Add(new Bitmap(LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_LEGENDIMAGE_BTNUP), System.Drawing.Color.Fuchsia);
			maliSmall.Images.Add(new Bitmap(LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_LEGENDFORMIMAGE_OPEN), System.Drawing.Color.Fuchsia);
			maliSmall.Images.Add(new Bitmap(LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_LEGENDFORMIMAGE_SAVE), System.Drawing.Color.Fuchsia);

			// Builds the bottom button row here, so it exists before Execute adds it to the form.
			initButtonsPanel();
		}
		
		/// <summary>
		/// Builds the left pane: the tree, a top strip of section buttons, a bottom strip of open
		/// and save buttons, the hidden preview box, and the two timers. Every pixel value goes
		/// through ppiFix so the layout scales with screen DPI.
		/// </summary>
		internal void initLeft()
		{
			var l_pnlLeft = this;

			RightToLeft l_rtl;
			int top;

			l_rtl = this.RightToLeft;

			pnlLeft = new Panel();
			splitterLeft = new Splitter();

			pnlLeft.BackColor = SystemColors.Window;
			pnlLeft.RightToLeft = l_rtl;
			pnlLeft.Width =  l_pnlLeft.ppiFix(130);
			// For right-to-left layouts the pane and its splitter dock on the right and the
			// splitter sits just to their left; otherwise both dock on the left.
			if (l_rtl == RightToLeft.Yes)
			{
				pnlLeft.Dock = DockStyle.Right;
				pnlLeft.Left = l_pnlLeft.Width - pnlLeft.Width;
			}
			else
			{
				pnlLeft.Dock = DockStyle.Left;
				pnlLeft.Left = 0;
			}
			// Leaves a scaled 32 pixels for the form's bottom button row.
			pnlLeft.Height = l_pnlLeft.ClientRectangle.Height - l_pnlLeft.ppiFix(32);
			pnlLeft.Name = "pnlLeft";
			pnlLeft.TabIndex = 1;

			splitterLeft.RightToLeft = l_rtl;
			splitterLeft.Size = new Size(l_pnlLeft.ppiFix(3), l_pnlLeft.ppiFix(412));
			if (l_rtl == RightToLeft.Yes)
			{
				splitterLeft.Dock = DockStyle.Right;
				splitterLeft.Location = new Point(l_pnlLeft.Width - pnlLeft.Width - splitterLeft.Width, 0);
			}
			else
			{
				splitterLeft.Dock = DockStyle.Left;
				splitterLeft.Location = new Point(pnlLeft.Width, 0);
			}
			splitterLeft.TabIndex = 2;
			splitterLeft.TabStop = false;
			
			tvwList = new TreeView();
			gisPreviewI = new PictureBox();
			tmrUpdGIS = new Timer();
			tmrInitDlg = new Timer();
			pnlButtonsG = new Panel();
			pnlButtons2 = new Panel();
			btnListUp = new AGIS_FormButton();
			btnListDn = new AGIS_FormButton();
			btnListClear = new AGIS_FormButton();
			btnListDel = new AGIS_FormButton();
			btnListAdd = new AGIS_FormButton();
			btnListOpen = new AGIS_FormButton();
			btnListSave = new AGIS_FormButton();
			dlgOpen = new OpenFileDialog();
			dlgSave = new SaveFileDialog();

			pnlLeft.SuspendLayout();
			pnlButtonsG.SuspendLayout();
			pnlButtons2.SuspendLayout();

			// The tree is added first because WinForms docks controls in reverse order of the
			// collection. The bottom strip, preview and top strip take their space before Fill
			// gives the tree what is left.
			pnlLeft.Controls.Add(tvwList);
			pnlLeft.Controls.Add(pnlButtonsG);
			pnlLeft.Controls.Add(gisPreviewI);
			pnlLeft.Controls.Add(pnlButtons2);

			// Height of both button strips, a scaled 25 pixels.
			top = l_pnlLeft.ppiFix(25);

			tvwList.Dock = DockStyle.Fill;
			tvwList.Location = new Point(0, top);
			tvwList.Width = pnlLeft.ClientRectangle.Width;
			tvwList.Height = pnlLeft.ClientRectangle.Height - top;
			if (l_rtl == RightToLeft.Yes)
			{
				tvwList.RightToLeftLayout = true;
			}
			else
			{
				tvwList.RightToLeftLayout = false;
			}
			tvwList.ShowPlusMinus = true;
			tvwList.ShowRootLines = false;
			tvwList.ShowLines = false;
			tvwList.Indent = l_pnlLeft.ppiFix(12);
			tvwList.TabIndex = 2;
			tvwList.BorderStyle = BorderStyle.None;
			tvwList.HideSelection = false;
			tvwList.FullRowSelect = true;

			// The buttons are placed one after another in this order, each call to PlaceControl
			// naming the previous button.
			pnlButtonsG.Controls.Add(btnListAdd);
			pnlButtonsG.Controls.Add(btnListDel);
			pnlButtonsG.Controls.Add(btnListClear);
			pnlButtonsG.Controls.Add(btnListDn);
			pnlButtonsG.Controls.Add(btnListUp);
			pnlButtonsG.BackColor = SystemColors.Control;
			pnlButtonsG.Dock = DockStyle.Top;
			pnlButtonsG.Location = new System.Drawing.Point(0, 0);
			pnlButtonsG.Name = "pnlButtons";
			pnlButtonsG.Size = new System.Drawing.Size(pnlLeft.ClientRectangle.Width, top);

			btnListAdd.Top = l_pnlLeft.ppiFix(0);
			btnListAdd.Height = l_pnlLeft.ppiFix(25);
			__Global.PlaceControl(l_rtl, null, btnListAdd, 0, l_pnlLeft.ppiFix(25));
			btnListAdd.Click += btnListAddClick;
			btnListAdd.ImageList = maliBig;
			btnListAdd.ImageIndex = (int)DRAROVEL_LegendFormImages.ADD;

			btnListDel.Top = l_pnlLeft.ppiFix(0);
			btnListDel.Height = l_pnlLeft.ppiFix(25);
			__Global.PlaceControl(l_rtl, btnListAdd, btnListDel, l_pnlLeft.ppiFix(1), l_pnlLeft.ppiFix(25));
			btnListDel.Click += btnListDelClick;
			btnListDel.ImageList = maliBig;
			btnListDel.ImageIndex = (int)DRAROVEL_LegendFormImages.DELETE;

			btnListClear.Top = l_pnlLeft.ppiFix(0);
			btnListClear.Height = l_pnlLeft.ppiFix(25);
			__Global.PlaceControl(l_rtl, btnListDel, btnListClear, l_pnlLeft.ppiFix(1), l_pnlLeft.ppiFix(25));
			btnListClear.Click += btnListClearClick;
			btnListClear.ImageList = maliBig;
			btnListClear.ImageIndex = (int)DRAROVEL_LegendFormImages.CLEAR;

			btnListDn.Top = l_pnlLeft.ppiFix(0);
			btnListDn.Height = l_pnlLeft.ppiFix(25);
			__Global.PlaceControl(l_rtl, btnListClear, btnListDn, l_pnlLeft.ppiFix(1), l_pnlLeft.ppiFix(25));
			btnListDn.Click += btnListDnClick;
			btnListDn.ImageList = maliBig;
			btnListDn.ImageIndex = (int)DRAROVEL_LegendFormImages.DN;

			btnListUp.Top = l_pnlLeft.ppiFix(0);
			btnListUp.Height = l_pnlLeft.ppiFix(25);
			__Global.PlaceControl(l_rtl, btnListDn, btnListUp, l_pnlLeft.ppiFix(1), l_pnlLeft.ppiFix(25));
			btnListUp.Click += btnListUpClick;
			btnListUp.ImageList = maliBig;
			btnListUp.ImageIndex = (int)DRAROVEL_LegendFormImages.UP;

			// preview
			gisPreviewLC = new DRAROVEL_ViewerBmp(tvwList.Width, tvwList.Width);

			gisPreviewLC.BigExtentMargin = -10;
			gisPreviewLC.IncrementalPaint = false;
			gisPreviewLC.RestrictedDrag = true;

			gisPreviewLC.SelectionOutlineOnly = false;
			gisPreviewLC.SelectionTransparency = 100;
			gisPreviewLC.SelectionWidth = 100;
			gisPreviewLC.UseRTree = false;
			gisPreviewLC.Zoom = 1;
			gisPreviewLC.ZoomEx = 15;

			// The preview box is a square as wide as the tree, docked at the bottom and hidden
			// until a panel with a preview is shown.
			gisPreviewI.Left = 0;
			gisPreviewI.Top = pnlLeft.ClientRectangle.Height - tvwList.Width;
			gisPreviewI.Width = tvwList.Width;
			gisPreviewI.Height = tvwList.Width;
			gisPreviewI.Visible = false;
			gisPreviewI.Dock = DockStyle.Bottom;
			gisPreviewI.TabIndex = 0;
			gisPreviewI.Name = "gisPreviewI";

			// Needs Execute to have set the viewer fields first. The preview gets a new instance
			// of the host window's renderer, the host's colour, and the viewer's PPI.
			if((object)ViewerParentWpf != null)
			{
				gisPreviewLC.Renderer = ViewerParentWpf.Renderer.CreateInstance();
				gisPreviewLC.Color = ViewerParentWpf.Color;
			}
			else
			{
				gisPreviewLC.Renderer = ViewerParent.Renderer.CreateInstance();
				gisPreviewLC.Color = ViewerParent.Color;
			}
			
			gisPreviewLC.CustomPPI = viewer.PPI;

			// Refresh delay of 500 ms. The timer starts disabled and is enabled outside this
			// method.
			tmrUpdGIS.Interval = 500;
			tmrUpdGIS.Tick += tmrUpdGISTick;
			tmrUpdGIS.Enabled = false;

			// An interval of 1 ms makes the tick run almost as soon as ShowDialog's message loop
			// starts.
			tmrInitDlg.Interval = 1;
			tmrInitDlg.Tick += tmrInitDlgTick;
			tmrInitDlg.Enabled = false;

			pnlButtons2.Controls.Add(btnListOpen);
			pnlButtons2.Controls.Add(btnListSave);
			pnlButtons2.BackColor = SystemColors.Control;
			pnlButtons2.Dock = DockStyle.Bottom;
			pnlButtons2.Location = new Point(0, 0);
			pnlButtons2.Name = "pnlButtons2";
			pnlButtons2.Size = new Size(pnlLeft.ClientRectangle.Width, top);

			btnListOpen.Top = l_pnlLeft.ppiFix(0);
			btnListOpen.Height = l_pnlLeft.ppiFix(25);
			__Global.PlaceControl(l_rtl, null, btnListOpen, 0, l_pnlLeft.ppiFix(25));
			btnListOpen.Click += btnListOpenClick;
			btnListOpen.ImageList = maliBig;
			btnListOpen.ImageIndex = (int)DRAROVEL_LegendFormImages.OPEN;

			btnListSave.Top = l_pnlLeft.ppiFix(0);
			btnListSave.Height = l_pnlLeft.ppiFix(25);
			__Global.PlaceControl(l_rtl, btnListOpen, btnListSave, l_pnlLeft.ppiFix(1), l_pnlLeft.ppiFix(25));
			btnListSave.Click += btnListSaveClick;
			btnListSave.ImageList = maliBig;
			btnListSave.ImageIndex = (int)DRAROVEL_LegendFormImages.SAVE;

			dlgOpen.Filter = (LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_CONFIG_FILTER_OPEN));
			dlgSave.Filter = (LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_CONFIG_FILTER_SAVE));

			pnlButtons2.ResumeLayout(false);
			pnlButtonsG.ResumeLayout(false);
			pnlLeft.ResumeLayout(false);
		}
		
		/// <summary>
		/// With false, creates the right panel, the general and sections editors, and the header
		/// strip, then adds the two root nodes. With true, only adds section nodes. Both cases then
		/// show the general editor.
		/// </summary>
		internal void initRight(bool _isUpdated)
		{
			var l_pnlRight = this;

			if (!_isUpdated)
			{
				pnlRight = new DRAROVEL_ControlLegendPanel(this);
				pnlRight.RightToLeft = this.RightToLeft;
				if (this.RightToLeft == RightToLeft.Yes)
				{
					// Both branches are overridden once layout applies Dock Fill below.
					pnlRight.Location = new Point(0, 0);
					pnlRight.Size = new Size(l_pnlRight.ppiFix(433), l_pnlRight.ppiFix(489));
				}
				else
				{
					pnlRight.Left = pnlLeft.Width;
					pnlRight.Top = 0;
					pnlRight.Width = l_pnlRight.ClientRectangle.Width - pnlLeft.Width;
					pnlRight.Height = l_pnlRight.ClientRectangle.Height - l_pnlRight.ppiFix(50);
				}
				pnlRight.Dock = DockStyle.Fill;
				pnlRight.Name = "pnlRight";
				pnlRight.TabIndex = 3;
		
				pnlGeneral = new DRAROVEL_ControlLegendEditorGeneral(this);
				pnlSections = new DRAROVEL_ControlLegendEditorSections(this);
				pnlTop = new Panel();
		
				pnlRight.SuspendLayout();

				// The header strip is added last, so it docks at the top before the editors fill
				// the rest.
				pnlRight.Controls.Add(pnlSections);
				pnlRight.Controls.Add(pnlGeneral);
				pnlRight.Controls.Add(pnlTop);

				pnlGeneral.Left = 0;
				pnlGeneral.Top = 0;
				pnlGeneral.Visible = false;
				pnlGeneral.Dock = DockStyle.Fill;
				pnlGeneral.Name = "pnlGeneral";

				pnlSections.Left = 0;
				pnlSections.Top = 0;
				pnlSections.Visible = false;
				pnlSections.Dock = DockStyle.Fill;
				pnlSections.Name = "pnlSections";
		
				pnlTop.Dock = DockStyle.Top;
				pnlTop.Height = l_pnlRight.ppiFix(18);
				pnlTop.Visible = false;
				pnlTop.BorderStyle = BorderStyle.None;

				lblTop = new Label();
		
				pnlTop.SuspendLayout();
				
				pnlTop.Controls.Add(lblTop);
				lblTop.Top = l_pnlRight.ppiFix(4);
				lblTop.Dock = DockStyle.Fill;
				lblTop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				pnlTop.ResumeLayout(false);
				
				pnlRight.ResumeLayout(false);
			}

			initTreeView(_isUpdated);

			// initTree hides currentEditor before anything else, so it needs a panel assigned
			// here.
			currentEditor = pnlGeneral;
			currentEditor.Visible = true;

			// On the first call AfterSelect is not hooked yet, so only this explicit call loads
			// the general editor.
			initTree(tvwList.Nodes[0]);
			// Hooked only on the first build, so the later initRight(true) from the timer does not
			// attach a second handler.
			if (!_isUpdated)
			{
				tvwList.AfterSelect += tvwList_AfterSelect;
			}
		}

		// section view tree initialization
		internal void initTreeView(bool _isUpdated)
		{
			var l_pnlRight = this;

			// Layout is suspended on the form and both panels and tree painting is paused, so each
			// node does not cause a redraw. The finally block resumes them in reverse order.
			l_pnlRight.SuspendLayout();
			pnlLeft.SuspendLayout();
			pnlRight.SuspendLayout();
			tvwList.BeginUpdate();

			try
			{
				TreeNodeCollection nodes = tvwList.Nodes;
				TreeNode current_node;

				// The first build only adds the General and Sections roots, captioned by their
				// editors.
				if (!_isUpdated)
				{
					nodes.Add(((DRAROVEL_ControlLegendPanel)pnlGeneral).getButtonCaption());
					current_node = nodes.Add(((DRAROVEL_ControlLegendPanel)pnlSections).getButtonCaption());
				}
				else
				{
					// The last root is Sections. Its section nodes are built from a new editor
					// list.
					current_node = nodes[nodes.Count - 1];

					sections = new DRAROVEL_ControlLegendShapeStreamedList(this);

					// For each section: set SectionIndex, rebuild the editor items, then add a
					// section node captioned by item 0 with page children for items 1 and up. For
					// example, 2 sections and 4 items give Sections 2 children, each with 3 pages.
					for (int j = 0; j <= cLFMVC.SectionCount - 1; j++)
					{
						cLFMVC.SectionIndex = j;
						sections.createItems();

						for (int i = 0; i <= sections.Count - 1; i++)
						{
							if (i == 0)
							{
								current_node = current_node.Nodes.Add(sections[i].getButtonCaption());
							}
							else
							{
								current_node.Nodes.Add(sections[i].getButtonCaption());
							}
						}
						// Goes back from the section node to Sections before the next section is
						// added.
						current_node = current_node.Parent;
					}

					// Expands Sections and its first section. This expects at least one section,
					// because Nodes[0] is indexed.
					current_node.Expand();
					current_node.Nodes[0].Expand();
				}
			}
			finally
			{
				tvwList.EndUpdate();
				
				pnlRight.ResumeLayout(false);
				pnlLeft.ResumeLayout(false);
				l_pnlRight.ResumeLayout(false);
			}
		}
		
		// uptading stuff
		internal void reciveData(int _sectionIndex, bool _keepTree)
		{
			// updatePrevious runs while SectionIndex still names the old section, and refreshItems
			// runs after it names the new one.
			sections.updatePrevious();
			cLFMVC.SectionIndex = _sectionIndex;
			sections.refreshItems();

			// Unless the tree is kept, only the chosen section stays expanded. Collapse(false)
			// also collapses that node's children. For example, with _sectionIndex 1 of 3, nodes 0
			// and 2 collapse and node 1 expands.
			if (!_keepTree)
			{
				tvwList.BeginUpdate();
				try
				{
					TreeNode node;
					int index = 0;
					node = tvwList.Nodes[1].Nodes[0];
					while (node != null)
					{
						if (index != _sectionIndex)
						{
							node.Collapse(false);
						}
						else
						{
							node.Expand();
						}
						node = node.NextNode;
						index++;
					}
				}
				finally
				{
					tvwList.EndUpdate();
				}
			}
		}
		
		/// <summary>
		/// Appends the layer's field names to the combo box without clearing items already there.
		/// </summary>
		internal void getFieldNames(ComboBox _cb)
		{
			_cb.BeginUpdate();
			for (int i = 0; i <= cLFMVC.FieldNames.Count - 1; i++)
			{
				_cb.Items.Add(cLFMVC.FieldNames[i]);
			}
			_cb.EndUpdate();
		}

		// dialog things
		internal void toggleGISPanel(bool _expand)
		{
			// Safe to call repeatedly: the early returns stop the tree height being adjusted
			// twice. Showing the square preview shrinks the tree by its own width, for example
			// from 300 to 170 with a width of 130. Hiding it gives the height back.
			if (_expand)
			{
				if (gisPreviewI.Visible)
				{
					return;
				}

				tvwList.Height = tvwList.Height - tvwList.Width;
			}
			else
			{
				if (!gisPreviewI.Visible)
				{
					return;
				}

				tvwList.Height = tvwList.Height + tvwList.Width;
			}

			gisPreviewI.Visible = _expand;
		}

		/// <summary>
		/// A flag, not a counter: nested lock and unlock pairs end unlocked at the first unlock.
		/// </summary>
		internal void lockEventsPanel()
		{
			this.isUpdating = true;
		}

		internal void unlockEventsPanel()
		{
			this.isUpdating = false;
		}

		internal bool isLocked()
		{
			bool Result = this.isUpdating;

			return Result;
		}

		/// <summary>
		/// Pumps the message loop so other UI events can run while it waits. It waits first until
		/// the preview timer has fired and disabled itself, then until no tick is mid-render.
		/// </summary>
		internal void waitForEverything()
		{
			bool exit_condition = false;

			do {
				System.Windows.Forms.Application.DoEvents();
				exit_condition = !tmrUpdGIS.Enabled;
			} while (!(exit_condition));

			do {
				System.Windows.Forms.Application.DoEvents();
				exit_condition = isPreviewUpdating == 0;
			} while (!( exit_condition == true ));
		}

		// events
		internal void SetGISImage(DRAROVEL_Layer _layer)
		{
			// Opens the statistics dialog for the layer only when MustCalculateStatistics reports
			// true. The dialog is freed even if Execute throws.
			if (!_layer.MustCalculateStatistics())
			{
				return;
			}

			DRAROVEL_ControlStatistics dlg = new DRAROVEL_ControlStatistics();
			try
			{
				dlg.Execute(_layer, helpEvent);
			}
			finally
			{
				object obj = dlg;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				dlg = null;
			}
		}

		internal void tmrInitDlgTick(object _sender, System.EventArgs _e)
		{
			var l_pnlRight = this;

			// Disabled first so the tick runs only once. The section nodes are then added under
			// lockWindow, which is released in finally.
			tmrInitDlg.Enabled = false;
			l_pnlRight.SuspendLayout();
			l_pnlRight.lockWindow();
			try
			{
				l_pnlRight.initRight(true);
			}
			finally
			{
				l_pnlRight.unlockWindow();
			}
			l_pnlRight.ResumeLayout();
		} // procedure tmrInitDlgTick

		// left panel
		internal void tvwList_AfterSelect(object _sender, TreeViewEventArgs _e)
		{
			// initTree itself assigns SelectedNode, which raises this event again.
			if (_e.Node.IsSelected)
			{
				initTree(_e.Node);
			}
		} // procedure tvwListAfterSelect

		/// <summary>
		/// Shows the editor for a node at one of three levels. A root node opens the general or
		/// sections editor. A section node loads that section and opens either its own editor or
		/// the page last used. A page node opens that page of its section. Each path ends by
		/// preparing the preview and showing or hiding it.
		/// </summary>
		internal void initTree(TreeNode _node)
		{
			var l_pnlLeft = this;
			// Reused as a scratch integer: the root index in one branch and the last child index
			// in another.
			var days = 0;

			// Skipped while a rebuild holds the events lock.
			if (l_pnlLeft.isLocked())
			{
				return;
			}

			l_pnlLeft.lockWindow();
			try
			{
				TreeNode parent = _node.Parent;

				// The previous editor and the header strip are hidden before the next editor is
				// chosen.
				currentEditor.Visible = false;
				pnlTop.Visible = false;

				// Section buttons act only on section nodes, so they are disabled for roots.
				if (parent == null)
				{
					btnListDel.Enabled = false;
					btnListUp.Enabled = false;
					btnListDn.Enabled = false;

					days = _node.Index;
					switch (days) {
						case 0:
							currentEditor = pnlGeneral;
							break;
						case 1:
							currentEditor = pnlSections;
							break;
						// A third root would be redirected to its first child after the page
						// memory is cleared.
						case 2:
							selectedPanel = "";
							tmpSec = 0;
							l_pnlLeft.initTree(_node.Nodes[0]);
							return;
					}

					// Root editors fill the whole right panel; section and page editors start at
					// 18 so the header strip stays visible.
					currentEditor.Top = 0;
					currentEditor.Height = pnlRight.ClientRectangle.Height;
					currentEditor.Visible = true;
					if (( currentEditor == pnlGeneral )) {
						((DRAROVEL_ControlLegendEditorGeneral)pnlGeneral).refreshEditor();
					}
					if (( currentEditor == pnlSections )) {
						((DRAROVEL_ControlLegendEditorSections)pnlSections).refreshEditor();
					}
					// Only panels that report a preview are bound to the shared preview viewer and
					// redrawn. toggleGISPanel then shows or hides the preview box to match.
					if (((DRAROVEL_ControlLegendPanel)currentEditor).isPreview())
					{
						((DRAROVEL_ControlLegendPanel)currentEditor).PreparePreview((IGIS_Viewer)gisPreviewLC);
						((DRAROVEL_ControlLegendPanel)currentEditor).UpdatePreview();
					}

					l_pnlLeft.toggleGISPanel(((DRAROVEL_ControlLegendPanel)currentEditor).isPreview());

					tvwList.SelectedNode = _node;
				}
				else
				{
					// A child of root 1 is a section node.
					if ((parent.Parent == null) && (parent.Index == 1))
					{
						// Delete needs more than one section, Up needs a section above and Down
						// one below. For example, with 3 sections and node index 2, Up is enabled
						// and Down is disabled.
						btnListDel.Enabled = cLFMVC.SectionCount != 1;
						btnListUp.Enabled = _node.Index != 0;
						btnListDn.Enabled = _node.Index != parent.Nodes.Count - 1;

						// Loads this section's editors and collapses the other section nodes.
						l_pnlLeft.reciveData(_node.Index, false);

						// When a page was opened in a different section, the page with the same
						// caption in this section opens instead. For example, moving from a page
						// of section 0 to the section 2 node lands on that page of section 2.
						// tmpSec is updated before recursing.
						if (!String.IsNullOrEmpty(selectedPanel) && (_node.Index != tmpSec))
						{
							days = _node.Nodes.Count - 1;
							for (int i = 0; i <= days; i++) {
								if (_node.Nodes[i].Text == selectedPanel) {
									tmpSec = _node.Index;
									l_pnlLeft.initTree(_node.Nodes[i]);
									return;
								}
							}
						}
						else
						{
							tvwList.SelectedNode = _node;
						}
						
						// With no matching page, or with no page remembered, the section's own
						// editor (item 0) is shown.
						currentEditor = sections[0];
						currentEditor.Top = 18;
						currentEditor.Height = pnlRight.ClientRectangle.Height - 18;
						pnlTop.Visible = true;
						currentEditor.Visible = true;

						if (((DRAROVEL_ControlLegendPanel)currentEditor).isPreview())
						{
							((DRAROVEL_ControlLegendPanel)currentEditor).PreparePreview((IGIS_Viewer)gisPreviewLC);
							((DRAROVEL_ControlLegendPanel)currentEditor).UpdatePreview();
						}
						l_pnlLeft.toggleGISPanel(((DRAROVEL_ControlLegendPanel)currentEditor).isPreview());
						// Clearing the page memory here means a later section click opens the
						// section editor until a page is chosen again.
						tmpSec = _node.Index;
						selectedPanel = "";
					}
					else
					{
						// A page of another section reloads that section but keeps the tree's
						// expansion state.
						if (parent.Index != cLFMVC.SectionIndex)
						{
							l_pnlLeft.reciveData(parent.Index, true);
						}

						btnListDel.Enabled = false;
						btnListUp.Enabled = false;
						btnListDn.Enabled = false;

						// Found by caption, so page node texts must match the panel captions.
						currentEditor = sections.getPanel(_node.Text);
						currentEditor.Top = 18;
						currentEditor.Height = pnlRight.ClientRectangle.Height - 18;
						pnlTop.Visible = true;
						currentEditor.Visible = true;

						selectedPanel = _node.Text;
						// Panels of this type refill their field list every time they are shown.
						if (currentEditor is DRAROVEL_ControlLegendShapeStreamedCB)
						{
							((DRAROVEL_ControlLegendShapeStreamedCB)currentEditor).getFieldList();
						}

						if (((DRAROVEL_ControlLegendPanel)currentEditor).isPreview())
						{
							((DRAROVEL_ControlLegendPanel)currentEditor).PreparePreview((IGIS_Viewer)gisPreviewLC);
							((DRAROVEL_ControlLegendPanel)currentEditor).UpdatePreview();
						}
						l_pnlLeft.toggleGISPanel(((DRAROVEL_ControlLegendPanel)currentEditor).isPreview());
						tvwList.SelectedNode = _node;
					}
				}
			}
			finally
			{
				l_pnlLeft.unlockWindow();
			}
		} // procedure initTree

		// buttons
		internal void btnListAddClick(object _sender, System.EventArgs _e)
		{
			// Adds a section in the model, then builds its node. The node caption is the localized
			// section word plus the new SectionCount: for example, with 2 sections before the
			// click, it ends in 3. Page children come from sections items 1 and up, and the new
			// node is then opened.
			var l_pnlLeft = this;

			cLFMVC.SectionAdd(true);

			String text = LorlaRel.RTL.__Global.Format("%s %d", new object[] { LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_SECTION), cLFMVC.SectionCount });
			tvwList.BeginUpdate();

			TreeNode node;
			try
			{
				node = tvwList.Nodes[1];
				
				for (int i = 0; i <= sections.Count - 1; i++)
				{
					if (i == 0)
					{
						node = node.Nodes.Add(text);
					}
					else
					{
						node.Nodes.Add(sections[i].getButtonCaption());
					}
				}
			}
			finally
			{
				tvwList.EndUpdate();
			}
			l_pnlLeft.initTree(node);
		} // procedure btnListAddClick

		internal void btnListDelClick(object _sender, System.EventArgs _e)
		{
			var l_pnlLeft = this;

			TreeNode n_node = null;
			l_pnlLeft.lockEventsPanel();
			try
			{
				tvwList.BeginUpdate();

				try
				{
					// The button is disabled by initTree when only one section exists. The tree
					// node is removed at SectionIndex before SectionDelete, while that index still
					// names the deleted section.
					if (cLFMVC.SectionCount != 1)
					{
						n_node = tvwList.Nodes[1];
						n_node.Nodes.RemoveAt(cLFMVC.SectionIndex);
					}
					cLFMVC.SectionDelete();
					
					sections.refreshItems();
				}
				finally
				{
					tvwList.EndUpdate();
				}
			}
			finally
			{
				l_pnlLeft.unlockEventsPanel();
			}
			// Opens the node at whatever SectionIndex the model holds after the delete.
			l_pnlLeft.initTree(n_node.Nodes[cLFMVC.SectionIndex]);
		} // procedure btnListDelClick

		internal void btnListClearClick(object _sender, System.EventArgs _e)
		{
			var l_pnlLeft = this;

			l_pnlLeft.lockEventsPanel();
			TreeNode n_node;
			try
			{
				// After clearing the model, the tree keeps only its first section node, removed
				// from the end backwards so indexes do not shift.
				cLFMVC.SectionClear();
				tvwList.BeginUpdate();
				
				int days;
				String text;

				try
				{
					n_node = tvwList.Nodes[1];
					int i = 1;
					for (days = n_node.Nodes.Count - 1; days >= i; days--) {
						n_node.Nodes.RemoveAt(days);
					}
					
				}
				finally
				{
					tvwList.EndUpdate();
				}

				// The remaining section node and sections item 0 are renamed with the section word
				// and the current SectionCount.
				text = LorlaRel.RTL.__Global.Format("%s %d", new object[] { LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_SECTION), cLFMVC.SectionCount });

				if (sections.Count > 0)
				{
					sections[0].setItemCaption(text);
					n_node.Nodes[0].Text = text;
				}
				sections.refreshItems();
				
			}
			finally
			{
				l_pnlLeft.unlockEventsPanel();
			}
			l_pnlLeft.initTree(n_node.Nodes[0]);
		} // procedure btnListClearClick

		internal void btnListUpClick(object _sender, System.EventArgs _e)
		{
			var l_pnlLeft = this;

			// Already at the top, so there is nothing to move.
			if (cLFMVC.SectionIndex == 0)
			{
				return;
			}

			l_pnlLeft.lockEventsPanel();
			try
			{
				// After moving, SectionIndex is lowered to follow the section. The node at the old
				// index is removed and reinserted one place up: for example, from index 2 to 1.
				// The events lock stops the removal's selection change from reaching initTree.
				cLFMVC.SectionMove(true);
				cLFMVC.SectionIndex = cLFMVC.SectionIndex - 1;
				tvwList.BeginUpdate();
				try
				{
					TreeNode node = tvwList.Nodes[1].Nodes[cLFMVC.SectionIndex + 1];
					node.Remove();
					tvwList.Nodes[1].Nodes.Insert(cLFMVC.SectionIndex, node);
				}
				finally
				{
					tvwList.EndUpdate();
				}
			}
			finally
			{
				l_pnlLeft.unlockEventsPanel();
			}
			l_pnlLeft.initTree(tvwList.Nodes[1].Nodes[cLFMVC.SectionIndex]);
		} // procedure btnListUpClick

		internal void btnListDnClick(object _sender, System.EventArgs _e)
		{
			var l_pnlLeft = this;

			// Already at the bottom.
			if (cLFMVC.SectionIndex == cLFMVC.SectionCount - 1)
			{
				return;
			}

			l_pnlLeft.lockEventsPanel();
			try
			{
				cLFMVC.SectionMove(false);
				cLFMVC.SectionIndex = cLFMVC.SectionIndex + 1;
				tvwList.BeginUpdate();
				try
				{
					// Mirror of the Up move: the node at the old index is reinserted one place
					// lower.
					TreeNode node = tvwList.Nodes[1].Nodes[cLFMVC.SectionIndex - 1];
					node.Remove();
					tvwList.Nodes[1].Nodes.Insert(cLFMVC.SectionIndex, node);
				}
				finally
				{
					tvwList.EndUpdate();
				}
			}
			finally
			{
				l_pnlLeft.unlockEventsPanel();
			}
			l_pnlLeft.initTree(tvwList.Nodes[1].Nodes[cLFMVC.SectionIndex]);
		} // procedure btnListDnClick

		internal void btnListOpenClick(object _sender, System.EventArgs _e)
		{
			var l_pnlLeft = this;

			if (dlgOpen.ShowDialog() == DialogResult.OK)
			{
				// Everything until UnPrepareLayerEx runs in a Prepare/Unprepare bracket around the
				// extended layer copy.
				cLFMVC.PrepareLayerEx();
				try
				{
					// free parameters
					l_pnlLeft.lockEventsPanel();
					try
					{
						int days, j;
						int i = 0;
						// Calls SectionDelete once per existing section, then removes every
						// section node from the end backwards.
						for (j = cLFMVC.SectionCount - 1; j >= i; j--) {
							cLFMVC.SectionDelete();
						}

						tvwList.BeginUpdate();
						TreeNode node;
						try
						{
							node = tvwList.Nodes[1];
							i = 0;
							for (days = node.Nodes.Count - 1; days >= i; days--) {
								node.Nodes.RemoveAt(days);
							}
							
							// From here section calls target LayerEx. The file is loaded into it,
							// and one section and one node are added per entry in its ParamsList.
							cLFMVC.SwitchToLayerEx();
							cLFMVC.LoadConfig(dlgOpen.FileName);
							i = cLFMVC.LayerEx.ParamsList.Count - 1;
							for (j = 0; j <= i; j++)
							{
								cLFMVC.SectionAdd(false);
								for (days = 0; days <= sections.Count - 1; days++)
								{
									if (days == 0)
									{
										cLFMVC.SectionIndex = j;
										String text;
										if (!String.IsNullOrEmpty(cLFMVC.Section.Legend))
										{
											text = cLFMVC.Section.Legend;
										}
										else
										{
											// A section without its own legend text is captioned
											// with the section word and the current SectionCount.
											text = LorlaRel.RTL.__Global.Format("%s %d", new object[] { LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_SECTION), cLFMVC.SectionCount });
										}
										node = node.Nodes.Add(text);
									}
									else
									{
										node.Nodes.Add(sections[days].getButtonCaption());
									}
								}
								node = node.Parent;
							}
						}
						finally
						{
							// Always resets to the first section and resumes painting, even if
							// loading fails.
							cLFMVC.SectionIndex = 0;
							tvwList.EndUpdate();
						}
						
						((DRAROVEL_ControlLegendEditorGeneral)pnlGeneral).paramsEditor.Read();
						((DRAROVEL_ControlLegendEditorGeneral)pnlGeneral).Read();

						sections.refreshItems();
						
					}
					finally
					{
						l_pnlLeft.unlockEventsPanel();
						cLFMVC.SwitchToLayer();
					}
					// Runs after SwitchToLayer in the finally block above, so the sections editor
					// opens against the original layer.
					l_pnlLeft.initTree(tvwList.Nodes[1]);
				}
				finally
				{
					cLFMVC.UnPrepareLayerEx();
				}
			}
		} // procedure btnListOpenClick

		internal void btnListSaveClick(object _sender, System.EventArgs _e)
		{
			String df = (String)(cLFMVC.Layer.Path);

			// The default file name uses the layer name for server paths and the layer path
			// otherwise, plus ".ttkstyle".
			if (LorlaRel.RENNORIX.__Global.IsServerPath(df))
			{
				dlgSave.FileName = cLFMVC.Layer.Name + ".ttkstyle";
			}
			else
			{
				dlgSave.FileName = cLFMVC.Layer.Path + ".ttkstyle";
			}
			dlgSave.DefaultExt = ".ttkstyle";

			if (dlgSave.ShowDialog() == DialogResult.OK)
			{
				var ext = LorlaRel.RENNORIX.__Global.GetFileExt(dlgSave.FileName);
				// Any extension other than ".ttkstyle" or ".ini" gets ".ttkstyle" appended. For
				// example, "roads" becomes "roads.ttkstyle" while "roads.ini" is kept.
				if (((ext != ".ttkstyle"))
					&& (ext != ".ini"))
				{
					dlgSave.FileName = dlgSave.FileName + ".ttkstyle";
				}

				// The config is saved from LayerEx, with each switch undone in finally.
				cLFMVC.PrepareLayerEx();
				try
				{
					cLFMVC.SwitchToLayerEx();
					try
					{
						cLFMVC.SaveConfig(dlgSave.FileName);
					}
					finally
					{
						cLFMVC.SwitchToLayer();
					}
				}
				finally
				{
					cLFMVC.UnPrepareLayerEx();
				}
			}
		} // procedure btnListSaveClick

		internal void btnWizardClick(object _sender, System.EventArgs _e)
		{
			var l_pnlLeft = this;
			TreeNode cur_node = null;
			// Disabled for the whole wizard run and re-enabled in the outer finally.
			btnWizard.Enabled = false;

			cLFMVC.PrepareLayerEx();
			try
			{
				// Vector layers get the vector wizard and grid layers the grid wizard. Any other
				// layer kind does nothing.
				if (cLFMVC.IsVector)
				{
					var dlg = new DRAROVEL_PvlControlLegendVectorWiz(this);
					// Uniqueness limits come from the legend's dialog options, or 256 and 16384
					// when no legend was given.
					if ((object)legend != null)
					{
						dlg.UniqueLimit = legend.DialogOptions.VectorWizardUniqueLimit;
						dlg.UniqueSearchLimit = legend.DialogOptions.VectorWizardUniqueSearchLimit;
					}
					else
					{
						dlg.UniqueLimit = 256;
						dlg.UniqueSearchLimit = 16384;
					}

					try
					{
						DRAROVEL_ShapeType includeShape;
						// The shape filter follows the current editor's caption: the marker, line
						// and area pages map to Point, Arc and Polygon, and anything else to
						// Unknown.
						if (((DRAROVEL_ControlLegendPanel)currentEditor).getButtonCaption() == LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_MARKER))
						{
							includeShape = DRAROVEL_ShapeType.Point;
						}
						else if (((DRAROVEL_ControlLegendPanel)currentEditor).getButtonCaption() == LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_LINE))
						{
							includeShape = DRAROVEL_ShapeType.Arc;
						}
						else if (((DRAROVEL_ControlLegendPanel)currentEditor).getButtonCaption() == LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_AREA))
						{
							includeShape = DRAROVEL_ShapeType.Polygon;
						}
						else
						{
							includeShape = DRAROVEL_ShapeType.Unknown;
						}

						// Receives the wizard's modal result. Only OK rebuilds every section and
						// node from LayerEx.ParamsList, captioning each section by its legend or
						// by item 0's caption, then opens Sections.
						Action<DRAROVEL_PvlModalResult> lambda = (_modal_result) =>
						{
							if (_modal_result == DRAROVEL_PvlModalResult.OK) // close
							{
								cur_node = null;
								l_pnlLeft.lockEventsPanel();
								try
								{
									int days, j;

									int i = 0;
									for (j = cLFMVC.SectionCount - 1; j >= i; j--) {
										cLFMVC.SectionDelete();
									}

									tvwList.BeginUpdate();
									TreeNode node;
									try
									{
										node = tvwList.Nodes[1];
										i = 0;
										for (days = node.Nodes.Count - 1; days >= i; days--) {
											node.Nodes.RemoveAt(days);
										}
										
										cLFMVC.SwitchToLayerEx();
										i = cLFMVC.LayerEx.ParamsList.Count - 1;
										for (j = 0; j <= i; j++)
										{
											cLFMVC.SectionAdd(false);

											for (days = 0; days <= sections.Count - 1; days++)
											{
												if (days == 0)
												{
													cLFMVC.SectionIndex = j;
													String text;
													if (!String.IsNullOrEmpty(cLFMVC.Section.Legend))
													{
														text = cLFMVC.Section.Legend;
													}
													else
													{
														text = sections[days].getButtonCaption();
													}
													node = node.Nodes.Add(text);
												}
												else
												{
													node.Nodes.Add(sections[days].getButtonCaption());
												}
											}
											node = node.Parent;
										}
									}
									finally
									{
										cLFMVC.SectionIndex = 0;
										tvwList.EndUpdate();

									}
								}
								finally
								{
									l_pnlLeft.unlockEventsPanel();
									cLFMVC.SwitchToLayer();
								}

								sections.refreshItems();
								l_pnlLeft.initTree(tvwList.Nodes[1]);
							}
						};

						// The wizard works on the layer and LayerEx.ParamsList and reports through
						// the callback. The dialog is freed in finally.
						dlg.Execute((DRAROVEL_LayerVector)(cLFMVC.Layer), includeShape,
							cLFMVC.LayerEx.ParamsList, helpEvent, lambda
							);
					}
					finally
					{
						object obj = dlg;
						LorlaRel.RTL.__Global.FreeObject(ref obj);
						dlg = null;
					}

				}
				else if (cLFMVC.IsGrid)
				{
					DRAROVEL_PvlControlLegendGridWiz dlg = new DRAROVEL_PvlControlLegendGridWiz(this);
					try
					{
						// On OK, sections and nodes are rebuilt from LayerEx as in the vector
						// case, but section captions always come from item 0.
						Action<DRAROVEL_PvlModalResult> lambda = (_modal_result) =>
						{
							if (_modal_result == DRAROVEL_PvlModalResult.OK) // close
							{
								l_pnlLeft.lockEventsPanel();
								try
								{
									int days, j;

									int i = 0;
									for (j = cLFMVC.SectionCount - 1; j >= i; j--) {
										cLFMVC.SectionDelete();
									}

									tvwList.BeginUpdate();
									TreeNode node;
									try
									{
										node = tvwList.Nodes[1];
										i = 0;
										for (days = node.Nodes.Count - 1; days >= i; days--) {
											node.Nodes.RemoveAt(days);
										}
										
										cLFMVC.SwitchToLayerEx();
										i = cLFMVC.LayerEx.ParamsList.Count - 1;
										for (j = 0; j <= i; j++)
										{
											cLFMVC.SectionAdd(false);

											for (days = 0; days <= sections.Count - 1; days++)
											{
												if (days == 0)
												{
													node = node.Nodes.Add(sections[days].getButtonCaption());
												}
												else if (days == 1)
												{
													// Keeps the first page node of each section, so
													// after the loop it holds the last section's first
													// page, which is opened below.
													cur_node = node.Nodes.Add(sections[days].getButtonCaption());
												}
												else
												{
													node.Nodes.Add(sections[days].getButtonCaption());
												}
											}
											node = node.Parent;
										}
									}
									finally
									{
										tvwList.EndUpdate();
									}
								}
								finally
								{
									l_pnlLeft.unlockEventsPanel();
									cLFMVC.SwitchToLayer();
								}
								sections.refreshItems();
								// -1 matches no section index.
								l_pnlLeft.tmpSec = -1;
								l_pnlLeft.initTree(cur_node);
							}
						};

						dlg.Execute((DRAROVEL_LayerPixel)(cLFMVC.Layer),
							(DRAROVEL_ParamsSectionPixel)(cLFMVC.LayerEx.Params),
							helpEvent,
							lambda
							);
					}
					finally
					{
						object obj = dlg;
						LorlaRel.RTL.__Global.FreeObject(ref obj);
						dlg = null;
					}
				}
			}
			finally
			{
				btnWizard.Enabled = true;
				cLFMVC.UnPrepareLayerEx();
			}
		}

		internal void tmrUpdGISTick(object _sender, System.EventArgs _e)
		{
			// Raised for the whole tick and lowered in finally, so waitForEverything sees a render
			// in progress.
			isPreviewUpdating++;

			try
			{
				tmrUpdGIS.Enabled = false;
				// Shown directly, without toggleGISPanel, so the tree height is not adjusted here.
				gisPreviewI.Visible = true;

				if ((object)gisPreviewLC != null)
				{
					gisPreviewLC.ControlUpdateWholeMap();
					// The viewer's bitmap is copied, so the PictureBox holds its own image.
					var bmp = new Bitmap((Bitmap)(gisPreviewLC.Bitmap));
					gisPreviewI.Image = bmp;
					gisPreviewI.Refresh();
				}
			}
			finally
			{
				isPreviewUpdating--;
			}
		} // procedure tmrUpdGISTick

		#endregion private


		#region protected

		/// <summary>
		/// Waits for pending previews, then writes the general editor, the current section's
		/// editors and the model, in that order.
		/// </summary>
		internal void btnApplyClick(object _sender, System.EventArgs _e)
		{
			var l_pnlLeft = this;

			l_pnlLeft.waitForEverything();
			// Saved before Write and restored after it.
			var current_section = cLFMVC.SectionIndex;
			bool is_reappearing;

			// If a vector layer has a dynamic aggregator before or after the write, the section
			// tree is rebuilt from the layer.
			if (cLFMVC.Layer.IsVector())
			{
				is_reappearing = (((DRAROVEL_LayerVector)(cLFMVC.Layer)).DynamicAggregator != null);
			}
			else
			{
				is_reappearing = false;
			}

			//General
			((DRAROVEL_ControlLegendEditorGeneral)pnlGeneral).Write();

			//Sections
			sections.updatePrevious();

			cLFMVC.Write();

			cLFMVC.SectionIndex = current_section;

			l_pnlLeft.SetGISImage(cLFMVC.Layer);

			if (cLFMVC.Layer.IsVector())
			{
				bool now_appearing = (((DRAROVEL_LayerVector)(cLFMVC.Layer)).DynamicAggregator != null);
				// Either state triggers cleanSections, for example when an aggregator was just
				// removed.
				if (now_appearing || is_reappearing)
				{
					l_pnlLeft.cleanSections();
				}
			}

			viewer.InvalidateWholeMap();
		} // procedure btnApplyClick

		/// <summary>
		/// Rebuilds all sections and nodes from Layer.ParamsList, not LayerEx, then returns to the
		/// General page.
		/// </summary>
		internal void cleanSections()
		{
			var l_pnlLeft = this;

			l_pnlLeft.lockEventsPanel();
			try
			{
				int j, i;

				int k = 0;
				// Calls SectionDelete once per section before the tree is cleared.
				for (i = cLFMVC.SectionCount - 1; i >= k; i--)
				{
					cLFMVC.SectionDelete();
				}

				tvwList.BeginUpdate();

				try
				{
					TreeNode node;
					node = tvwList.Nodes[1];
					k = 0;
					for (j = node.Nodes.Count - 1; j >= k; j--)
					{
						node.Nodes.RemoveAt(j);
					}
					i = cLFMVC.Layer.ParamsList.Count - 1;

					for (k = 0; k <= i; k++)
					{
						cLFMVC.SectionAdd(false);
						
						for (j = 0; j <= sections.Count - 1; j++)
						{
							if (j == 0)
							{
								cLFMVC.SectionIndex = k;
								String text;
								if (!String.IsNullOrEmpty(cLFMVC.Section.Legend))
								{
									text = cLFMVC.Section.Legend;
								}
								else
								{
									// Unnamed sections are numbered from their position, so three
									// unnamed sections become 1, 2 and 3.
									text = LorlaRel.RTL.__Global.Format("%s %d", new object[] { LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_SECTION), cLFMVC.SectionIndex + 1 });
								}
								node = node.Nodes.Add(text);
							}
							else
							{
								node.Nodes.Add(sections[j].getButtonCaption());
							}
						}
						node = node.Parent;
					}
				}
				finally
				{
					cLFMVC.SectionIndex = 0;
					tvwList.EndUpdate();
				}
			}
			finally
			{
				l_pnlLeft.unlockEventsPanel();
			}

			sections.refreshItems();
			l_pnlLeft.initTree(tvwList.Nodes[0]);
		} // procedure cleanSections

		/// <summary>
		/// Runs the base handler first, then writes settings in the same order as Apply, without
		/// rebuilding sections or invalidating the map.
		/// </summary>
		protected internal override void btnOKClick(object _sender, EventArgs _e)
		{
			var l_pnlLeft = this;
			
			base.btnOKClick(_sender, _e);

			l_pnlLeft.waitForEverything();
			((DRAROVEL_ControlLegendEditorGeneral)pnlGeneral).Write();
			sections.updatePrevious();
			cLFMVC.Write();
			l_pnlLeft.SetGISImage(cLFMVC.Layer);
		}

		#endregion protected

		/// <summary>
		/// These overloads route through MetaClass.Instance. The instance methods call back into
		/// the static overloads that take a MetaClass.
		/// </summary>
		public static DialogResult ShowLayerProperties(
			DRAROVEL_Layer _layer,
			DRAROVEL_ControlLegend _legend,
			DRAROVEL_HelpEvent _onhelp)
		{
			return (ShowLayerProperties(
						DRAROVEL_ControlLegendForm.MetaClass.Instance,
						_layer,
						_legend, _onhelp));
		}

		public static DialogResult ShowLayerProperties(DRAROVEL_Layer _layer, DRAROVEL_ControlLegend _legend)
		{
			return (ShowLayerProperties(
						DRAROVEL_ControlLegendForm.MetaClass.Instance,
						_layer,
						_legend));
		}

		public override DRAROVEL_ModalForm.MetaClass GetMetaClass()
		{
			return DRAROVEL_ControlLegendForm.MetaClass.Instance;
		}

		public class MetaClass : DRAROVEL_ModalForm.MetaClass
		{
			public static readonly DRAROVEL_ControlLegendForm.MetaClass Instance;
			protected internal MetaClass()
				: base()
			{
			}
			static MetaClass()
			{
				Instance = new DRAROVEL_ControlLegendForm.MetaClass();
			}

			public override System.Type ActualType()
			{
				return typeof(DRAROVEL_ControlLegendForm);
			}

			public virtual DialogResult ShowLayerProperties(
				DRAROVEL_Layer _layer,
				DRAROVEL_ControlLegend _legend,
				DRAROVEL_HelpEvent _onhelp)
			{
				return (DRAROVEL_ControlLegendForm.ShowLayerProperties(this, _layer, _legend, _onhelp));
			}
			public virtual DialogResult ShowLayerProperties(DRAROVEL_Layer _layer, DRAROVEL_ControlLegend _legend)
			{
				return (DRAROVEL_ControlLegendForm.ShowLayerProperties(this, _layer, _legend));
			}

			public override Object @new()
			{
				return new DRAROVEL_ControlLegendForm();
			}

			public override Object @new(bool _sizeable)
			{
				return new DRAROVEL_ControlLegendForm(_sizeable);
			}
		}


		#region RENNORIX


		public DRAROVEL_ControlLegendForm() : base()
		{
			
		}
		
		public DRAROVEL_ControlLegendForm(bool _sizeable) : base(_sizeable)
		{
			
		}

		/// <summary>
		/// Builds the bottom row. In left-to-right layouts Wizard and Help sit on the left; Apply,
		/// Cancel and OK are placed from the right with negative offsets. The anchors swap for
		/// right-to-left.
		/// </summary>
		internal void initButtonsPanel()
		{
			var l_pnlLeft = this;

			pnlButtons1 = new Panel();

			btnApply = new Button();
			btnWizard = new Button();
		
			pnlButtons1.SuspendLayout();
		
			pnlButtons1.Dock = DockStyle.Bottom;
			pnlButtons1.RightToLeft = this.RightToLeft;
			pnlButtons1.Size = new Size(l_pnlLeft.ppiFix(535), l_pnlLeft.ppiFix(40));
			pnlButtons1.TabIndex = 0;

			AnchorStyles al, ar;

			if (this.RightToLeft == RightToLeft.Yes)
			{
				al = (AnchorStyles.Bottom | AnchorStyles.Right);
				ar = (AnchorStyles.Bottom | AnchorStyles.Left);	
			}
			else
			{
				al = (AnchorStyles.Bottom | AnchorStyles.Left);
				ar = (AnchorStyles.Bottom | AnchorStyles.Right);
			}
			//wizard
			btnWizard.Height = l_pnlLeft.ppiFix(24);
			btnWizard.Top = pnlButtons1.Height - btnWizard.Height - l_pnlLeft.ppiFix(8);
			btnWizard.Anchor = al;
			btnWizard.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_WIZARD);
			btnWizard.TabIndex = 0;
			btnWizard.Click += btnWizardClick;
			pnlButtons1.Controls.Add(btnWizard);
			__Global.PlaceControl(this.RightToLeft, null, btnWizard, l_pnlLeft.ppiFix(8), l_pnlLeft.ppiFix(80));

			//help
			pnlButtons1.Controls.Add(btnHelp);
			btnHelp.Top = pnlButtons1.Height - btnHelp.Height - l_pnlLeft.ppiFix(8);
			btnHelp.TabIndex = 1;
			__Global.PlaceControl(this.RightToLeft, btnWizard, btnHelp, l_pnlLeft.ppiFix(8), l_pnlLeft.ppiFix(80));
			// helpEvent is still unset when this runs from initControls. Execute sets this
			// visibility again once the event is known.
			btnHelp.Visible = helpEvent != null;

			btnApply.Height = l_pnlLeft.ppiFix(24);
			btnApply.Top = pnlButtons1.Height - btnApply.Height - l_pnlLeft.ppiFix(8);
			btnApply.Anchor = ar;
			btnApply.TabIndex = 4;
			btnApply.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_APPLY);
			btnApply.Click += btnApplyClick;
			pnlButtons1.Controls.Add(btnApply);
			__Global.PlaceControl(this.RightToLeft, null, btnApply, -l_pnlLeft.ppiFix(8), l_pnlLeft.ppiFix(80));

			pnlButtons1.Controls.Add(btnCancel);
			btnCancel.Top = pnlButtons1.Height - btnCancel.Height - l_pnlLeft.ppiFix(8);
			btnCancel.TabIndex = 3;
			__Global.PlaceControl(this.RightToLeft, btnApply, btnCancel, -l_pnlLeft.ppiFix(8), l_pnlLeft.ppiFix(80));

			pnlButtons1.Controls.Add(btnOK);
			btnOK.Top = pnlButtons1.Height - btnOK.Height - l_pnlLeft.ppiFix(8);
			btnOK.TabIndex = 2;
			__Global.PlaceControl(this.RightToLeft, btnCancel, btnOK, -l_pnlLeft.ppiFix(8), l_pnlLeft.ppiFix(80));
		
			pnlButtons1.ResumeLayout(false);
		}
		
		/// <summary>
		/// The title set here is replaced in Execute by the layer-specific caption.
		/// </summary>
		protected internal override void initForm()
		{
			var l_LegendForm = this;

			Text = "DRAROVEL_ControlLegendForm";
			l_LegendForm.Name = "DRAROVEL_ControlLegendForm";
			l_LegendForm.Size = new Size(l_LegendForm.ppiFix(566), l_LegendForm.ppiFix(529));
		}
		
		/// <summary>
		/// Creating the image lists also builds the bottom button row.
		/// </summary>
		protected internal override void initControls()
		{
			var l_LegendForm = this;

			l_LegendForm.createImageLists();
		}

		/// <summary>
		/// Each owned object is passed to FreeObject, and whatever it leaves in the reference is
		/// stored back before the base dispose.
		/// </summary>
		protected override void Dispose(bool _disposing)
		{
			object obj = gisPreviewLC;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			gisPreviewLC = (DRAROVEL_ViewerBmp)obj;

			obj = sections;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			sections = (DRAROVEL_ControlLegendShapeStreamedList)obj;

			obj = maliSmall;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			maliSmall = (ImageList)obj;

			obj = maliBig;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			maliBig = (ImageList)obj;

			obj = cLFMVC;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			cLFMVC = (DRAROVEL_ControlLegendFormMVC)obj;

			base.Dispose(_disposing);
		}

		/// <summary>
		/// Sets up and shows the dialog for one layer. The viewer fields must be set before
		/// initLeft, which copies their renderer, and cLFMVC must exist before initRight.
		/// </summary>
		public DialogResult Execute(
			DRAROVEL_Layer _layer,
			DRAROVEL_ControlLegend _legend,
			DRAROVEL_HelpEvent _onhelp)
		{
			var LegendForm = this;

			DialogResult result;
			// A null layer returns None without showing anything.
			if (_layer == null) {
				result = System.Windows.Forms.DialogResult.None;
				return result;
			}

			legend = _legend;
			viewer = _layer.Viewer.Ref;
			
			// The WPF host is tested on ViewerParent, while the stored window comes from
			// ViewerParentRoot.
			if ((object)viewer.ViewerParent is LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd)
			{
				ViewerParent = null;
				ViewerParentWpf = (object)viewer.ViewerParentRoot as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd;
			}
			else
			{
				ViewerParent = (object)viewer.ViewerParentRoot as DRAROVEL_ViewerWnd;
				ViewerParentWpf = null;
			}

			helpEvent = _onhelp;
			btnHelp.Visible = helpEvent != null;

			cLFMVC = new DRAROVEL_ControlLegendFormMVC(_layer);

			LegendForm.SuspendLayout();

			// The title format depends on whether the layer is vector, pixel or another kind.
			if (cLFMVC.IsVector)
			{
				Text = LorlaRel.RTL.__Global.Format(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGVECTOR), new object[] { cLFMVC.Layer.Caption });
			}
			else if (cLFMVC.IsPixel)
			{
				Text = LorlaRel.RTL.__Global.Format(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGPIXEL), new object[] { cLFMVC.Layer.Caption });
			}
			else
			{
				Text = LorlaRel.RTL.__Global.Format(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_OTHER), new object[] { cLFMVC.Layer.Caption });
			}

			LegendForm.initLeft();
			LegendForm.initRight(false);
			// The timer only fires once ShowDialog starts the message loop, so the section nodes
			// appear after the form is visible.
			tmrInitDlg.Enabled = true;

			// Added with the Fill pane first, so the button row, left pane and splitter are docked
			// before it.
			LegendForm.Controls.Add(pnlRight);
			LegendForm.Controls.Add(splitterLeft);
			LegendForm.Controls.Add(pnlLeft);
			LegendForm.Controls.Add(pnlButtons1);

			// Runs after the buttons were given maliBig, with a 96-DPI base scaled through ppiFix.
			LorlaRel.RTL.__Global.GisScaleImageList(maliSmall, maliBig, LegendForm.ppiFix(96), 96);

			LegendForm.ResumeLayout(false);
			
			// Cancel has focus when the dialog opens.
			LegendForm.ActiveControl = (Control)btnCancel;
			result = this.ShowDialog();
			
			return result;
		}

		public DialogResult Execute(DRAROVEL_Layer _layer, DRAROVEL_ControlLegend _legend)
		{
			var LegendForm = this;

			DialogResult result = LegendForm.Execute(
										_layer,
										_legend,
										null
										);
			
			return result;
		}

		/// <summary>
		///   Shows general dialog for a layer or themes legend.
		/// </summary>
		/// <param name="_layer">
		///   layer instance
		/// </param>
		/// <param name="_legend">
		///   command panel with advanced parameters
		/// </param>
		/// <param name="_onhelp">
		///   event to call on demand of help
		/// </param>
		/// <returns>
		///   DialogResult.OK if new parameters are saved and applied
		/// </returns>
		public static DialogResult ShowLayerProperties(
			MetaClass _type,
			DRAROVEL_Layer _layer,
			DRAROVEL_ControlLegend _legend,
			DRAROVEL_HelpEvent _onhelp
		)
		{
			if (_layer == null)
			{
				return DialogResult.None;
			}

			DRAROVEL_ControlLegendForm dlg = new DRAROVEL_ControlLegendForm();
			try
			{
				// Opens the layer before the dialog reads it. On OK the dialog is hidden and the
				// viewer's map redrawn. The form is freed in all cases.
				_layer.Open();
				DialogResult result = dlg.Execute(_layer, _legend, _onhelp);

				if (result == DialogResult.OK)
				{
					dlg.Hide();
					if (_layer.Viewer != null)
						_layer.Viewer.Ref.InvalidateWholeMap();
				}
				return result;
			}
			finally
			{
				object obj = dlg;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				dlg = null;
			}
		}

		/// <summary>
		///   Shows general dialog for a layer or themes legend.
		/// </summary>
		/// <param name="_layer">
		///   layer instance
		/// </param>
		/// <param name="_legend">
		///   command panel with advanced parameters
		/// </param>
		/// <returns>
		///   DialogResult.OK if new parameters are saved and applied
		/// </returns>
		public static DialogResult ShowLayerProperties(
			MetaClass _type,
			DRAROVEL_Layer _layer,
			DRAROVEL_ControlLegend _legend
		)
		{
			// Uses the viewer's assigned help event when the layer has a viewer; otherwise help
			// stays null and the Help button is hidden.
			DRAROVEL_HelpEvent onHelpEvent = null;
			if ((_layer != null) && (_layer.Viewer != null))
				onHelpEvent = _layer.Viewer.Ref.AssignedHelpEvent();

			DialogResult result = _type.ShowLayerProperties(_layer, _legend, onHelpEvent);
			return result;
		}

		#endregion RENNORIX
	}
}
