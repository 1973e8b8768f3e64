/*
 * Provides design-time pop-up toolbars ("floaties") for two kinds of ribbon tool bar, letting a
 * designer add new ribbon items to the bar's Items collection from a menu. Each class builds its
 * popup in CreateFloatie, filling an actions drop-down with one entry per item type; every entry's
 * click handler creates the item and routes it through AddElement. AddElement wraps the insert in
 * a designer transaction and change notifications, using the Items property descriptor that Attach
 * resolves. So Attach must run before any add, and CreateFloatie before ShowFloatie, which reuses
 * the popup it builds. The two classes differ mainly in which glyph and grip they consult and in
 * how the actions button is created.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using MiscStrings = C1.Win.Ribbon.Localization.DesignStrings.MiscStrings;
using C1.Util.Design.Floaties;
using C1.Framework;
using C1.Win.Ribbon;

/// <summary>
/// Floatie for a RibbonToolBar, built on the generic item designer so the base menu entries come
/// first and the item-type entries follow.
/// </summary>
internal class RibbonToolBarFloatie : RibbonItemDesigner {
	/// <summary>
	/// The tool bar this floatie edits; every query and insert in this class targets it.
	/// </summary>
	private RibbonToolBar _toolStrip;
	/// <summary>
	/// Descriptor of the tool bar's "Items" property, passed to the change notifications; it stays
	/// null until Attach runs.
	/// </summary>
	private PropertyDescriptor _pdItems;

	internal RibbonToolBarFloatie(RibbonToolBar toolStrip)
		: base(toolStrip) {
		// Hit testing is switched off on the bar's element as soon as the floatie is constructed,
		// before any popup exists.
		this._toolStrip = toolStrip;
		this._toolStrip.XRibbonElement.HitTestable = false;
	}

	/// <summary>
	/// Reports whether the floatie still belongs to its tool bar. The glyph and disposal checks run
	/// first, so the later calls never see a null glyph or a disposed bar. Any failed check returns
	/// false; true needs all four: the glyph targets this bar, the behavior still contains it, and
	/// the cursor is over the glyph.
	/// </summary>
	internal override bool IsInsideOwner() {
		ToolBarGlyph glyph = this.behavior.PrimaryGlyph;
		if (glyph == null || this._toolStrip.IsDisposed) return false;
		if (glyph.CurrentToolBar != this._toolStrip) return false;
		if (!this.behavior.ContainsItem(this._toolStrip)) return false;
		if (!this.behavior.IsCursorOverGlyph(glyph)) return false;
		return true;
	}

	/// <summary>
	/// Anchors the popup at the bottom-left corner of the bar's grip. For a grip rectangle at (10,
	/// 4) sized 20 by 18 in design-view coordinates, the point is (10, 22), then converted to
	/// screen coordinates.
	/// </summary>
	internal override Point GetFloatiePosition() {
		Rectangle rc = this.behavior.GetToolBarGrip(this._toolStrip, false);
		return this.behavior.DesignView.PointToScreen(new
			Point(rc.X, rc.Y + rc.Height));
	}

	/// <summary>
	/// The order of the Add calls below sets the order of entries in the drop-down; each entry
	/// pairs an icon, a localized label and the matching Add handler.
	/// </summary>
	internal override void CreateFloatie() {
		this.popup = new PopupFloatie(this);
		this.popup.HelpVisibleChanged += new EventHandler(this.OnHelpVisibleChanged);

		// BuildMenu creates actionsButton along with the base entries, so it must run before any
		// entry is added to its drop-down.
		this.BuildMenu(false);
		// The separator divides the base entries from the item-type entries added below.
		this.actionsButton.DropDown.Items.Add(new ToolStripSeparator());
		ToolStripMenuItem item;

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonButton;
		item.Click += new EventHandler(this.AddButton);
		item.Text = MiscStrings.AddButton;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonCheckBox;
		item.Click += new EventHandler(this.AddCheckBox);
		item.Text = MiscStrings.AddCheckBox;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonRadioButton;
		item.Click += new EventHandler(this.AddRadioButton);
		item.Text = MiscStrings.AddRadioButton;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonColorPicker;
		item.Click += new EventHandler(this.AddColorPicker);
		item.Text = MiscStrings.AddColorPicker;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonComboBox;
		item.Click += new EventHandler(this.AddComboBox);
		item.Text = MiscStrings.AddComboBox;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonDatePicker;
		item.Click += new EventHandler(this.AddDatePicker);
		item.Text = MiscStrings.AddDatePicker;
		this.actionsButton.DropDown.Items.Add(item);

		// The font combo box entry reuses the combo box icon, so two entries share one image.
		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonComboBox;
		item.Click += new EventHandler(this.AddFontComboBox);
		item.Text = MiscStrings.AddFontComboBox;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonGallery;
		item.Click += new EventHandler(this.AddGallery);
		item.Text = MiscStrings.AddGallery;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonLabel;
		item.Click += new EventHandler(this.AddLabel);
		item.Text = MiscStrings.AddLabel;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonMenu;
		item.Click += new EventHandler(this.AddMenu);
		item.Text = MiscStrings.AddMenu;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonNumericBox;
		item.Click += new EventHandler(this.AddNumericBox);
		item.Text = MiscStrings.AddNumericBox;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonProgressBar;
		item.Click += new EventHandler(this.AddProgressBar);
		item.Text = MiscStrings.AddProgressBar;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonSeparator;
		item.Click += new EventHandler(this.AddSeparator);
		item.Text = MiscStrings.AddSeparator;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonSplitButton;
		item.Click += new EventHandler(this.AddSplitButton);
		item.Text = MiscStrings.AddSplitButton;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonTextBox;
		item.Click += new EventHandler(this.AddTextBox);
		item.Text = MiscStrings.AddTextBox;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonTimePicker;
		item.Click += new EventHandler(this.AddTimePicker);
		item.Text = MiscStrings.AddTimePicker;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonToggleButton;
		item.Click += new EventHandler(this.AddToggleButton);
		item.Text = MiscStrings.AddToggleButton;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonTrackBar;
		item.Click += new EventHandler(this.AddTrackBar);
		item.Text = MiscStrings.AddTrackBar;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonControlHost;
		item.Click += new EventHandler(this.AddControlHost);
		item.Text = MiscStrings.AddControlHost;
		this.actionsButton.DropDown.Items.Add(item);

		// The last popup button opens the component floatie for general settings, anchored at this
		// button.
		ToolStripButton btnMisc = new ToolStripButton();
		btnMisc.Image = ImageUtil.FloatieMisc;
		btnMisc.Click +=new EventHandler(ShowFloatie);
		btnMisc.ToolTipText = MiscStrings.MiscSettings;
		this.popup.Items.Add(btnMisc);
	}

	/// <summary>
	/// The descriptor lookup uses behavior, so it is done only after base.Attach has run.
	/// </summary>
	internal override void Attach(RibbonDesignHelper helper) {
		base.Attach(helper);
		this._pdItems = this.behavior.FindProperty(this._toolStrip, "Items");
	}

	/// <summary>
	/// Adds one new item to the tool bar as a single undoable designer transaction labelled with
	/// transactionText. The item is initialized against the Items collection before the change is
	/// announced. If NotifyChanging returns false, the new item is disposed and the transaction
	/// cancelled, so the bar is left as it was. Otherwise the add, the changed notification and the
	/// commit happen in that order, and the selection is cleared last.
	/// </summary>
	void AddElement(RibbonItem item, string transactionText) {
		DesignerTransaction transaction =
			this.behavior.DesignerHost.CreateTransaction(transactionText);
		// Initialization happens before NotifyChanging, so a refused change still disposes a fully
		// initialized item.
		item.InitializeNew(this._toolStrip.Items);
		if (!this.behavior.NotifyChanging(this._toolStrip, this._pdItems)) {
			item.Dispose();
			transaction.Cancel();
			return;
		}
		// The add sits between NotifyChanging and NotifyChanged so the designer sees the
		// collection change as one bracketed edit.
		this._toolStrip.Items.Add(item);
		this.behavior.NotifyChanged(this._toolStrip, this._pdItems);
		transaction.Commit();
		this.behavior.ClearSelection();
	}

	/// <summary>
	/// Each handler below creates one item type and passes the menu label as the transaction text,
	/// so the undo entry reads like the menu command that caused it.
	/// </summary>
	void AddButton(object sender, EventArgs e) {
		this.AddElement(new RibbonButton(), MiscStrings.AddButton);
	}
	void AddCheckBox(object sender, EventArgs e) {
		this.AddElement(new RibbonCheckBox(), MiscStrings.AddCheckBox);
	}
	void AddRadioButton(object sender, EventArgs e) {
		this.AddElement(new RibbonRadioButton(), MiscStrings.AddRadioButton);
	}
	void AddColorPicker(object sender, EventArgs e) {
		this.AddElement(new RibbonColorPicker(), MiscStrings.AddColorPicker);
	}
	void AddComboBox(object sender, EventArgs e) {
		this.AddElement(new RibbonComboBox(), MiscStrings.AddComboBox);
	}
	void AddDatePicker(object sender, EventArgs e) {
		this.AddElement(new RibbonDatePicker(), MiscStrings.AddDatePicker);
	}
	void AddFontComboBox(object sender, EventArgs e) {
		this.AddElement(new RibbonFontComboBox(), MiscStrings.AddFontComboBox);
	}
	void AddGallery(object sender, EventArgs e) {
		this.AddElement(new RibbonGallery(), MiscStrings.AddGallery);
	}
	void AddLabel(object sender, EventArgs e) {
		this.AddElement(new RibbonLabel(), MiscStrings.AddLabel);
	}
	void AddMenu(object sender, EventArgs e) {
		this.AddElement(new RibbonMenu(), MiscStrings.AddMenu);
	}
	void AddNumericBox(object sender, EventArgs e) {
		this.AddElement(new RibbonNumericBox(), MiscStrings.AddNumericBox);
	}
	void AddProgressBar(object sender, EventArgs e) {
		this.AddElement(new RibbonProgressBar(), MiscStrings.AddProgressBar);
	}
	void AddSeparator(object sender, EventArgs e) {
		this.AddElement(new RibbonSeparator(), MiscStrings.AddSeparator);
	}
	void AddSplitButton(object sender, EventArgs e) {
		this.AddElement(new RibbonSplitButton(), MiscStrings.AddSplitButton);
	}
	void AddTextBox(object sender, EventArgs e) {
		this.AddElement(new RibbonTextBox(), MiscStrings.AddTextBox);
	}
	void AddTimePicker(object sender, EventArgs e) {
		this.AddElement(new RibbonTimePicker(), MiscStrings.AddTimePicker);
	}
	void AddToggleButton(object sender, EventArgs e) {
		this.AddElement(new RibbonToggleButton(), MiscStrings.AddToggleButton);
	}
	void AddTrackBar(object sender, EventArgs e) {
		this.AddElement(new RibbonTrackBar(), MiscStrings.AddTrackBar);
	}
	/// <summary>
	/// Lets the user pick a control-host type from a dialog and adds an instance of it. The chosen
	/// type is created by invoking its parameterless constructor and cast to RibbonItem. If the
	/// dialog is not confirmed with OK, item stays null and nothing is added. The dialog is
	/// disposed before AddElement runs, whatever the result.
	/// </summary>
	void AddControlHost(object sender, EventArgs e) {
		ControlHostPickerDialog dlg = new ControlHostPickerDialog(
			this.behavior.DesignerHost, true);
		RibbonItem item = null;
		if (dlg.ShowDialog() == DialogResult.OK) {
			item = (RibbonItem)dlg.SelectedConstructor.Invoke(new object[0]);
		}
		dlg.Dispose();
		if (item != null) {
			this.AddElement(item, MiscStrings.AddControlHost);
		}
	}
	/// <summary>
	/// Opens the component floatie for the tool bar next to the clicked item; if sender is not a
	/// ToolStripItem, the cast yields null as the anchor.
	/// </summary>
	void ShowFloatie(object sender, EventArgs e) {
		this.behavior.RibbonHost.ShowFloatieForm(this.popup,
			sender as ToolStripItem, new ComponentFloatie(
			this._toolStrip));
	}
}

/// <summary>
/// Floatie for a RibbonTopToolBar, built on the generic floatie actions rather than the item
/// designer; copy, paste and delete are turned off for this bar.
/// </summary>
internal class RibbonTopToolBarFloatie : RibbonFloatieActions {
	/// <summary>
	/// The top tool bar this floatie edits; every query and insert in this class targets it.
	/// </summary>
	private RibbonTopToolBar _ribbon;
	/// <summary>
	/// Descriptor of the top tool bar's "Items" property, set in Attach and passed to the change
	/// notifications.
	/// </summary>
	private PropertyDescriptor _pdItems;

	internal RibbonTopToolBarFloatie(RibbonTopToolBar tabStrip) {
		this._ribbon = tabStrip;
		// As in the other floatie, hit testing on the bar's element is switched off at
		// construction.
		this._ribbon.XRibbonElement.HitTestable = false;
	}

	/// <summary>
	/// Exposes the bar's ribbon element as the element the base actions work on.
	/// </summary>
	internal override Element Element {
		get {
			return this._ribbon.XRibbonElement;
		}
	}

	/// <summary>
	/// Returns false, so copy is reported as unavailable for the top tool bar.
	/// </summary>
	protected override bool CanCopy() {
		return false;
	}

	/// <summary>
	/// Returns false, so paste is reported as unavailable for the top tool bar.
	/// </summary>
	protected override bool CanPaste() {
		return false;
	}

	/// <summary>
	/// Returns false, so delete is reported as unavailable for the top tool bar.
	/// </summary>
	protected override bool CanDelete() {
		return false;
	}

	/// <summary>
	/// Same four-step test as the other floatie, but against the pane glyph and its current top
	/// tool bar; the null and disposed checks come first so later calls are never made on them.
	/// </summary>
	internal override bool IsInsideOwner() {
		TopToolBarGlyph glyph = this.behavior.PaneGlyph;
		if (glyph == null || this._ribbon.IsDisposed) return false;
		if (glyph.CurrentTopToolBar != this._ribbon) return false;
		if (!this.behavior.ContainsItem(this._ribbon)) return false;
		if (!this.behavior.IsCursorOverGlyph(glyph)) return false;
		return true;
	}

	/// <summary>
	/// Anchors the popup at the bottom-left corner of the top tool bar's grip, converted from
	/// design-view to screen coordinates.
	/// </summary>
	internal override Point GetFloatiePosition() {
		Rectangle rc = this.behavior.GetTopToolBarGrip(this._ribbon, false);
		return this.behavior.DesignView.PointToScreen(new
			Point(rc.X, rc.Y + rc.Height));
	}

	/// <summary>
	/// Builds the popup with an actions button of its own, with no base menu entries and no
	/// separator, then the same item-type list as the tool bar floatie.
	/// </summary>
	internal override void CreateFloatie() {
		this.popup = new PopupFloatie(this);
		this.popup.HelpVisibleChanged += new EventHandler(this.OnHelpVisibleChanged);

		// Creates actionsButton; the entries below are added to its drop-down and depend on it
		// existing.
		this.CreateActionsButton();
		ToolStripMenuItem item;

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonButton;
		item.Click += new EventHandler(this.AddButton);
		item.Text = MiscStrings.AddButton;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonCheckBox;
		item.Click += new EventHandler(this.AddCheckBox);
		item.Text = MiscStrings.AddCheckBox;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonRadioButton;
		item.Click += new EventHandler(this.AddRadioButton);
		item.Text = MiscStrings.AddRadioButton;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonColorPicker;
		item.Click += new EventHandler(this.AddColorPicker);
		item.Text = MiscStrings.AddColorPicker;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonComboBox;
		item.Click += new EventHandler(this.AddComboBox);
		item.Text = MiscStrings.AddComboBox;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonDatePicker;
		item.Click += new EventHandler(this.AddDatePicker);
		item.Text = MiscStrings.AddDatePicker;
		this.actionsButton.DropDown.Items.Add(item);

		// The font combo box entry again reuses the combo box icon.
		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonComboBox;
		item.Click += new EventHandler(this.AddFontComboBox);
		item.Text = MiscStrings.AddFontComboBox;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonGallery;
		item.Click += new EventHandler(this.AddGallery);
		item.Text = MiscStrings.AddGallery;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonLabel;
		item.Click += new EventHandler(this.AddLabel);
		item.Text = MiscStrings.AddLabel;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonMenu;
		item.Click += new EventHandler(this.AddMenu);
		item.Text = MiscStrings.AddMenu;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonNumericBox;
		item.Click += new EventHandler(this.AddNumericBox);
		item.Text = MiscStrings.AddNumericBox;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonProgressBar;
		item.Click += new EventHandler(this.AddProgressBar);
		item.Text = MiscStrings.AddProgressBar;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonSeparator;
		item.Click += new EventHandler(this.AddSeparator);
		item.Text = MiscStrings.AddSeparator;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonSplitButton;
		item.Click += new EventHandler(this.AddSplitButton);
		item.Text = MiscStrings.AddSplitButton;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonTextBox;
		item.Click += new EventHandler(this.AddTextBox);
		item.Text = MiscStrings.AddTextBox;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonTimePicker;
		item.Click += new EventHandler(this.AddTimePicker);
		item.Text = MiscStrings.AddTimePicker;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonToggleButton;
		item.Click += new EventHandler(this.AddToggleButton);
		item.Text = MiscStrings.AddToggleButton;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonTrackBar;
		item.Click += new EventHandler(this.AddTrackBar);
		item.Text = MiscStrings.AddTrackBar;
		this.actionsButton.DropDown.Items.Add(item);

		item = new ToolStripMenuItem();
		item.Image = ImageUtil.RibbonControlHost;
		item.Click += new EventHandler(this.AddControlHost);
		item.Text = MiscStrings.AddControlHost;
		this.actionsButton.DropDown.Items.Add(item);

		// The final popup button opens the component floatie for the top tool bar.
		ToolStripButton btnMisc = new ToolStripButton();
		btnMisc.Image = ImageUtil.FloatieMisc;
		btnMisc.Click += new EventHandler(ShowFloatie);
		btnMisc.ToolTipText = MiscStrings.MiscSettings;
		this.popup.Items.Add(btnMisc);
	}

	/// <summary>
	/// The descriptor lookup uses behavior, so it is done only after base.Attach has run.
	/// </summary>
	internal override void Attach(RibbonDesignHelper helper) {
		base.Attach(helper);
		this._pdItems = this.behavior.FindProperty(this._ribbon, "Items");
	}

	/// <summary>
	/// Same transaction flow as the tool bar version, aimed at the top tool bar's Items:
	/// initialize, ask NotifyChanging, and on refusal dispose the item and cancel; otherwise add,
	/// notify, commit and clear the selection.
	/// </summary>
	void AddElement(RibbonItem item, string transactionText) {
		DesignerTransaction transaction =
			this.behavior.DesignerHost.CreateTransaction(transactionText);
		item.InitializeNew(this._ribbon.Items);
		if (!this.behavior.NotifyChanging(this._ribbon, this._pdItems)) {
			item.Dispose();
			transaction.Cancel();
			return;
		}
		this._ribbon.Items.Add(item);
		this.behavior.NotifyChanged(this._ribbon, this._pdItems);
		transaction.Commit();
		this.behavior.ClearSelection();
	}

	/// <summary>
	/// Each handler below creates one item type and uses its menu label as the undo transaction
	/// text.
	/// </summary>
	void AddButton(object sender, EventArgs e) {
		this.AddElement(new RibbonButton(), MiscStrings.AddButton);
	}
	void AddCheckBox(object sender, EventArgs e) {
		this.AddElement(new RibbonCheckBox(), MiscStrings.AddCheckBox);
	}
	void AddRadioButton(object sender, EventArgs e) {
		this.AddElement(new RibbonRadioButton(), MiscStrings.AddRadioButton);
	}
	void AddColorPicker(object sender, EventArgs e) {
		this.AddElement(new RibbonColorPicker(), MiscStrings.AddColorPicker);
	}
	void AddComboBox(object sender, EventArgs e) {
		this.AddElement(new RibbonComboBox(), MiscStrings.AddComboBox);
	}
	void AddDatePicker(object sender, EventArgs e) {
		this.AddElement(new RibbonDatePicker(), MiscStrings.AddDatePicker);
	}
	void AddFontComboBox(object sender, EventArgs e) {
		this.AddElement(new RibbonFontComboBox(), MiscStrings.AddFontComboBox);
	}
	void AddGallery(object sender, EventArgs e) {
		this.AddElement(new RibbonGallery(), MiscStrings.AddGallery);
	}
	void AddLabel(object sender, EventArgs e) {
		this.AddElement(new RibbonLabel(), MiscStrings.AddLabel);
	}
	void AddMenu(object sender, EventArgs e) {
		this.AddElement(new RibbonMenu(), MiscStrings.AddMenu);
	}
	void AddNumericBox(object sender, EventArgs e) {
		this.AddElement(new RibbonNumericBox(), MiscStrings.AddNumericBox);
	}
	void AddProgressBar(object sender, EventArgs e) {
		this.AddElement(new RibbonProgressBar(), MiscStrings.AddProgressBar);
	}
	void AddSeparator(object sender, EventArgs e) {
		this.AddElement(new RibbonSeparator(), MiscStrings.AddSeparator);
	}
	void AddSplitButton(object sender, EventArgs e) {
		this.AddElement(new RibbonSplitButton(), MiscStrings.AddSplitButton);
	}
	void AddTextBox(object sender, EventArgs e) {
		this.AddElement(new RibbonTextBox(), MiscStrings.AddTextBox);
	}
	void AddTimePicker(object sender, EventArgs e) {
		this.AddElement(new RibbonTimePicker(), MiscStrings.AddTimePicker);
	}
	void AddToggleButton(object sender, EventArgs e) {
		this.AddElement(new RibbonToggleButton(), MiscStrings.AddToggleButton);
	}
	void AddTrackBar(object sender, EventArgs e) {
		this.AddElement(new RibbonTrackBar(), MiscStrings.AddTrackBar);
	}
	/// <summary>
	/// Adds an item of a user-chosen control-host type, built by its parameterless constructor; a
	/// dialog closed without OK adds nothing, and the dialog is disposed before the add either way.
	/// </summary>
	void AddControlHost(object sender, EventArgs e) {
		ControlHostPickerDialog dlg = new ControlHostPickerDialog(
			this.behavior.DesignerHost, true);
		RibbonItem item = null;
		if (dlg.ShowDialog() == DialogResult.OK) {
			item = (RibbonItem)dlg.SelectedConstructor.Invoke(new object[0]);
		}
		dlg.Dispose();
		if (item != null) {
			this.AddElement(item, MiscStrings.AddControlHost);
		}
	}
	/// <summary>
	/// Opens the component floatie for the top tool bar next to the clicked item, with a null
	/// anchor if sender is not a ToolStripItem.
	/// </summary>
	void ShowFloatie(object sender, EventArgs e) {
		this.behavior.RibbonHost.ShowFloatieForm(this.popup,
			sender as ToolStripItem, new ComponentFloatie(
			this._ribbon));
	}
}
